using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MotionJobsTests
{
	[Fact]
	public void J24_handle_editing_keeps_at_least_four_handles()
	{
		Scene.New();
		Spline_path path = Scene.Add<Spline_path>("path");
		Assert.Equal(7, path.nb_handles);
		Assert.Equal(new Vector3(1f, 0f, -1f), path.handle_start);
		Assert.Equal(new Vector3(4f, 0f, 0f), path.handle_end);
		path.add_handle(Vector3.one, 2f);
		path.insert_handle(1, Vector3.up);
		path.move_handle(2, Vector3.down);
		path.set_wait_at_handle(2, 3f);
		Assert.Equal((Vector3.up, Vector3.down, 3f, 2f), (path.get_handle(1), path.get_handle(2), path.get_wait_at_handle(2), path.get_wait_at_handle(8)));
		for (int i = 0; i < 8; i++) path.del_handle(0);
		Assert.Equal(4, path.nb_handles);
		path.add_path_user();
		Assert.Null(path.path_user[0]);
		path.del_path_user(0);
		Assert.Empty(path.path_user);
	}

	static Spline_path Path(bool withUser)
	{
		Scene.New();
		Scene.MainCamera(Vector3.zero);
		GameObject ground = GameObject.CreatePrimitive(PrimitiveType.Cube);
		ground.transform.localScale = new Vector3(100f, 1f, 100f);
		ground.transform.position = new Vector3(0f, -0.5f, 0f);
		Spline_path path = Scene.Add<Spline_path>("path");
		path.transform.position = new Vector3(0f, 2f, 0f);
		if (withUser) path.path_user.Add(new GameObject("walker"));
		return path;
	}

	[Fact]
	public void J24_clones_spawn_apart_follow_the_spline_on_the_ground_facing_it_loop_and_hide_far_away()
	{
		Spline_path path = Path(true);
		path.nb_clones_to_spawn = 3;
		path.moving_speed = 0.5f;
		Host.Frame();
		Assert.False(path.path_user[0].activeSelf);
		List<path_user_object> clones = path.moving_clones_list;
		for (int i = 0; i < 3; i++)
			Assert.True((clones[i].GO.transform.position - clones[(i + 1) % 3].GO.transform.position).magnitude >= 1f);
		Vector3 before = clones[0].GO.transform.position;
		Host.Frame();
		Vector3 step = clones[0].GO.transform.position - before;
		Assert.Equal(0f, clones[0].GO.transform.position.y, 4);
		Assert.True(Vector3.Dot(step.normalized, clones[0].GO.transform.forward) > 0.95f);
		Assert.True(clones[0].GO.activeSelf);

		float lowest = 1f;
		for (int i = 0; i < 150; i++) { Host.Frame(); lowest = Mathf.Min(lowest, clones[0].pos_on_path); }
		Assert.True(lowest < 0.02f);
		GameObject.Find("cam").transform.position = new Vector3(50f, 0f, 0f);
		Host.Frame();
		Assert.False(clones[0].GO.activeSelf);
		path.sqr_max_obj_view_distance = 0f;
		Host.Frame();
		Assert.True(clones[0].GO.activeSelf);
	}

	[Fact]
	public void J24_pingpong_clones_turn_back_each_at_its_own_ends_and_a_cube_is_made_when_no_path_user_is_given()
	{
		Spline_path path = Path(false);
		path.pingpong = true;
		path.constant_speed = true;
		path.nb_clones_to_spawn = 2;
		path.moving_speed = 0.5f;
		Host.Frame();
		Assert.Equal("Cube", path.path_user[0].name);
		path_user_object[] clones = path.moving_clones_list.ToArray();
		clones[0].pos_on_path = 0.99f;
		clones[1].pos_on_path = 0.5f;
		int turns = 0;
		for (int i = 0; i < 400; i++)
		{
			bool[] before = { clones[0].go_fwd, clones[1].go_fwd };
			Host.Frame();
			for (int c = 0; c < 2; c++)
				if (clones[c].go_fwd != before[c])
				{
					turns++;
					Assert.True(clones[c].pos_on_path < 0.02f || clones[c].pos_on_path > 0.98f);
				}
		}
		Assert.True(turns >= 4);
		Assert.Empty(Debug.messages);
	}

	[Fact]
	public void J25_curves_interpolate_and_derive_at_ends_and_middle_and_draw_twenty_segments()
	{
		Vector3 o = Vector3.zero, x = Vector3.right;
		QuadBez quad = new QuadBez(o, 2f * x, new Vector3(1f, 2f, 0f));
		Assert.Equal((o, new Vector3(1f, 1f, 0f), 2f * x), (quad.Interp(0f), quad.Interp(0.5f), quad.Interp(1f)));
		Assert.Equal((new Vector3(2f, 4f, 0f), new Vector3(2f, -4f, 0f)), (quad.Velocity(0f), quad.Velocity(1f)));
		CubicBez cubic = new CubicBez(o, x, Vector3.up, new Vector3(1f, 1f, 0f));
		Assert.Equal((o, new Vector3(0.5f, 0.75f, 0f), x), (cubic.Interp(0f), cubic.Interp(0.5f), cubic.Interp(1f)));
		Assert.Equal((3f * Vector3.up, -3f * Vector3.up), (cubic.Velocity(0f), cubic.Velocity(1f)));
		CRSpline spline = new CRSpline(o, x, new Vector3(2f, 1f, 0f), 3f * x, 4f * x);
		Assert.Equal((x, new Vector3(2f, 1f, 0f), 3f * x), (spline.Interp(0f), spline.Interp(0.5f), spline.Interp(1f)));
		Assert.Equal(x, spline.Velocity(0.5f));

		Gizmos.lines.Clear();
		quad.GizmoDraw(0.5f);
		Assert.Equal(23, Gizmos.lines.Count);
		Assert.Equal((new Vector3(1f, 1f, 0f), new Vector3(3f, 1f, 0f), Color.blue), Gizmos.lines[22]);
		Assert.Equal(20, Gizmos.lines.FindAll(l => l.color == Color.white).Count);
	}

	[Fact]
	public void J26_the_sound_clone_stands_at_the_nearest_point_of_the_polyline()
	{
		Scene.New();
		GameObject river = new GameObject("river", typeof(AudioSource));
		curve_sound sound = river.AddComponent<curve_sound>();
		sound.points.AddRange(new[] { Vector3.zero, new Vector3(10f, 0f, 0f), new Vector3(10f, 0f, 10f) });
		Host.Frame();
		Assert.Contains("erreur: Audio-listenner=NULL", Debug.messages);
		GameObject fake = GameObject.Find("Fake_audio_emitter");
		Assert.Same(river.transform, fake.transform.parent);
		Assert.False(river.GetComponent<AudioSource>().enabled);
		Assert.True(fake.GetComponent<AudioSource>().enabled);
		sound.audio_listener = new GameObject("ears");
		sound.audio_listener.transform.position = new Vector3(4f, 3f, 0f);
		Host.Frame();
		Assert.Equal(new Vector3(4f, 0f, 0f), fake.transform.position);
		sound.audio_listener.transform.position = new Vector3(12f, 0f, 5f);
		Host.Frame();
		Assert.Equal(new Vector3(10f, 0f, 5f), fake.transform.position);
		new GameObject("dry river").AddComponent<curve_sound>().audio_listener = sound.audio_listener;
		Host.Frame();
		Assert.DoesNotContain(Debug.messages, m => m.StartsWith("Error"));
	}

	[Fact]
	public void J27_seagull_leaves_its_parent_with_its_tag_and_flies_around_gliding_and_crying_now_and_then()
	{
		Scene.New();
		Random.InitState(3);
		GameObject flock = new GameObject("flock");
		flock.tag = "Seagull";
		flock.transform.position = new Vector3(0f, 50f, 0f);
		GameObject bird = new GameObject("bird", typeof(Animation));
		bird.transform.parent = flock.transform;
		vol_mouette gull = bird.AddComponent<vol_mouette>();
		gull.sounds = new[] { new AudioClip() };
		Host.Frame();
		Assert.Null(bird.transform.parent);
		Assert.Equal("Seagull", bird.tag);
		Assert.Equal(1f, gull.animationComponent["fly"].weight);
		bool glided = false;
		for (int i = 0; i < 6000; i++)
		{
			Host.Frame();
			// Diving glides, climbing flies.
			float up = bird.transform.forward.y;
			if (up < -0.21f || up > 0.01f) Assert.Equal(up < 0f, gull.animationComponent["glide"].weight == 1f);
			glided |= up < -0.21f;
		}
		Assert.True(glided);
		Assert.True((bird.transform.position - flock.transform.position).magnitude < 200f);
		Assert.NotNull(GameObject.Find("One shot audio"));
	}

	[Theory]
	[InlineData(false, new[] { 0.5f, 0f, 0f, 0.5f, 0.5f, 0.5f, 0f, 0f })]
	[InlineData(true, new[] { 0.5f, 0.5f, 0f, 0f, 0.5f, 0f, 0f, 0.5f })]
	public void J28_sprite_steps_one_frame_each_period_forward_or_reverse_and_restarts_when_enabled(bool reverse, float[] offsets)
	{
		Scene.New();
		GameObject sheet = GameObject.CreatePrimitive(PrimitiveType.Cube);
		sheet.SetActive(false);
		sheet.AddComponent<sprite_anim>().play_reverse = reverse;
		sheet.SetActive(true);
		Material m = sheet.GetComponent<Renderer>().sharedMaterial;
		for (int i = 0; i < 4; i++)
		{
			Host.Frame(0.1f);
			Assert.Equal(new Vector2(offsets[2 * i], offsets[2 * i + 1]), m.GetTextureOffset("_MainTex"));
		}
		Assert.Equal(new Vector2(0.5f, 0.5f), m.GetTextureScale("_MainTex"));
		sheet.SetActive(false);
		Host.Frame(0.1f);
		sheet.SetActive(true);
		Assert.Equal(new Vector2(offsets[0], offsets[1]), m.GetTextureOffset("_MainTex"));
	}

	[Fact]
	public void J29_pulsate_swings_the_scale_above_its_initial_scale()
	{
		Scene.New();
		pulsate pulse = Scene.Add<pulsate>("pulse");
		float low = 2f, high = 0f;
		for (int i = 0; i < 120; i++)
		{
			Host.Frame();
			low = Mathf.Min(low, pulse.transform.localScale.x);
			high = Mathf.Max(high, pulse.transform.localScale.y);
		}
		Assert.Equal(1f, low, 2);
		Assert.Equal(1.2f, high, 2);
	}

	[Fact]
	public void J30_billboard_stands_its_distance_from_the_tracker_toward_the_tracked_object()
	{
		Scene.New();
		infinite_billboard board = Scene.Add<infinite_billboard>("board");
		board.tracker_obj = new GameObject("tracker").transform;
		board.obj_to_track = new GameObject("tracked").transform;
		board.obj_to_track.position = new Vector3(0f, 0f, 10f);
		board.tracker_obj.position = new Vector3(10f, 0f, 0f);
		board.billboard_distance = 5f;
		Host.Frame();
		Assert.Equal(new Vector3(10f - 5f / Mathf.Sqrt(2f), 0f, 5f / Mathf.Sqrt(2f)), board.transform.position);
	}

	[Fact]
	public void J32_twinker_identifies_itself_and_its_state_gates_the_broadcasts()
	{
		Scene.New();
		unified_perf_twinker twinker = Scene.Add<unified_perf_twinker>("twinker");
		Recorder item = Scene.Add<Recorder>("item");
		item.transform.parent = twinker.transform;
		Host.Frame();
		twinker.disable();
		twinker.set_state(-1);
		twinker.disable();
		twinker.enable();
		twinker.set_state(1);
		twinker.disable();
		Assert.Equal(new[] { "identify_asker:twinker", "disable_item:", "enable_item:", "disable_item:" }, item.got);
		Assert.Empty(Debug.messages);
		Object.DestroyImmediate(item.gameObject);
		twinker.disable();
		Assert.Single(Debug.messages);
	}
}

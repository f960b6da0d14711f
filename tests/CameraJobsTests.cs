using UnityEngine;
using Xunit;

public class CameraJobsTests
{
	static Recorder Listener()
	{
		Recorder player = Scene.Add<Recorder>("player");
		GlobalMessenger.AllowGlobalMessengerToStart();
		return player;
	}

	[Fact]
	public void J14_cutaway_turns_and_moves_its_plane_undoes_a_cut_through_the_camera_and_eases_the_materials()
	{
		Scene.New();
		Scene.MainCamera(new Vector3(5f, 0f, 0f));
		Recorder player = Listener();
		GameObject plane = new GameObject("plan");
		plane.transform.rotation = Quaternion.Euler(0f, 0f, -90f);
		ecorche_handler cut = Scene.Add<ecorche_handler>("cut");
		cut.plan_de_coupe = plane;
		cut.MatsEcorche = new[] { new Material() };
		Assert.Equal("set_player_fly_mode:True", player.got[0]);

		Input.SetMouseButton(1, true);
		Input.SetAxis("Mouse X", 10f);
		Host.Frame();
		Assert.Equal(new Vector3(Mathf.Cos(20f * Mathf.Deg2Rad), 0f, -Mathf.Sin(20f * Mathf.Deg2Rad)), plane.transform.up);
		Input.SetMouseButton(1, false);
		Input.SetAxis("Mouse X", 0f);
		Input.SetAxis("Mouse ScrollWheel", -1f);
		Host.Frame();
		Vector3 moved = plane.transform.position;
		Assert.Equal(1f, moved.magnitude, 4);
		Input.SetAxis("Mouse ScrollWheel", -10f);
		Host.Frame();
		Assert.Equal(moved, plane.transform.position);
		Input.SetAxis("Mouse ScrollWheel", 0f);
		Scene.Frames(300);
		Vector4 norm = cut.MatsEcorche[0].GetVector("_cutting_plane_norm");
		Assert.Equal(plane.transform.up, (Vector3)norm);
		Assert.Equal(-1f, norm.w);

		cut.enabled = false;
		Assert.Equal(new[] { "set_player_stuck_mode:True", "set_player_stuck_mode:False", "set_player_fly_mode:False", "set_player_stuck_mode:False" }, player.got.GetRange(1, 4));
	}

	[Fact]
	public void J15_old_cutaway_sets_the_material_floats_and_draws_a_red_gizmo_line()
	{
		Scene.New();
		Recorder player = Listener();
		GameObject wall = GameObject.CreatePrimitive(PrimitiveType.Cube);
		wall.SetActive(false);
		ecorche_handler_old cut = wall.AddComponent<ecorche_handler_old>();
		cut.plan_de_coupe = new GameObject("plan");
		wall.SetActive(true);
		Input.SetMouseButton(1, true);
		Input.SetAxis("Mouse X", 45f);
		Input.SetAxis("Mouse ScrollWheel", 0.5f);
		Host.Frame();
		Input.SetMouseButton(1, false);
		Input.SetAxis("Mouse ScrollWheel", 0f);
		Scene.Frames(300);
		Material m = wall.GetComponent<Renderer>().sharedMaterial;
		Assert.Equal(new Vector3(0f, 0f, 1f), new Vector3(m.GetFloat("_a"), m.GetFloat("_b"), m.GetFloat("_c")));
		Assert.Equal(0.5f, m.GetFloat("_d"));
		Assert.Equal("set_fly_mode:True", player.got[0]);

		Scene.Call(cut, "OnDrawGizmos");
		Assert.Equal((Vector3.zero, new Vector3(10f, 0f, 0f), Color.red), Gizmos.lines[0]);
	}

	[Fact]
	public void J16_compass_when_looking_down_map_pops_after_standing_still_and_hides_on_a_move()
	{
		Scene.New();
		GameObject player = new GameObject("player"), cam = new GameObject("zeucam"), map = GameObject.CreatePrimitive(PrimitiveType.Cube);
		GameObject tags = new GameObject("tags"), tag = new GameObject("tag");
		tag.transform.parent = tags.transform;
		tag.transform.localPosition = new Vector3(1f, 5f, 1f);
		cam.transform.parent = map.transform.parent = player.transform;
		player.transform.position = new Vector3(100f, 0f, 200f);
		GUI_3D_handler gui = player.AddComponent<GUI_3D_handler>();
		gui.zeucam = cam;
		gui.carte = map;
		gui.map_tags = tags;
		gui.compas = new GameObject("compas");
		gui.crosshair = new GameObject("crosshair");
		gui.active_map_pos = new Vector3(0f, 0f, 1f);
		Host.Frame();
		Assert.Equal(4f, map.GetComponent<MeshFilter>().sharedMesh.bounds.size.x, 4);
		Assert.Same(map.transform, tags.transform.parent);
		Assert.Equal(0f, tag.transform.localPosition.y);
		Assert.False(gui.compas.activeSelf);

		cam.transform.localEulerAngles = new Vector3(80f, 0f, 0f);
		Scene.Frames(40, 0.25f);
		Assert.True(gui.compas.activeSelf && gui.crosshair.activeSelf && map.activeSelf);
		Assert.Equal(1f, map.transform.localPosition.z, 2);
		Material m = map.GetComponent<Renderer>().sharedMaterial;
		Assert.Equal(new Vector2(0.05f - 0.15f, 0.1f - 0.15f), m.GetTextureOffset("_MapTex"));
		Assert.Equal(new Vector2(0.3f, 0.3f), m.GetTextureScale("_MapTex"));

		player.transform.position = Vector3.zero;
		Host.Frame(0.25f);
		Assert.False(gui.crosshair.activeSelf);
		Scene.Frames(10, 0.25f);
		Assert.False(map.activeSelf);
	}

	[Fact]
	public void J17_a_tag_outside_the_map_turns_off_one_inside_faces_and_zooms_toward_the_camera()
	{
		Scene.New();
		Scene.MainCamera(new Vector3(1f, 0f, -10f));
		GameObject tags = new GameObject("tags"), inside = new GameObject("inside"), outside = new GameObject("outside");
		inside.transform.parent = outside.transform.parent = tags.transform;
		inside.transform.localPosition = new Vector3(1f, 0f, 1f);
		outside.transform.localPosition = new Vector3(5f, 0f, 0f);
		inside.AddComponent<map_tag_orienter_toward_cam_and_zoomer>();
		outside.AddComponent<map_tag_orienter_toward_cam_and_zoomer>();
		Assert.False(outside.activeSelf);
		Scene.Frames(60);
		Assert.Equal(Vector3.back, inside.transform.forward);
		Assert.Equal(4f, inside.transform.localScale.x, 2);
	}

	[Fact]
	public void J18_crosshair_jumps_to_one_when_shown_again_then_eases_back()
	{
		Scene.New();
		crosshair_handler cross = Scene.Add<crosshair_handler>("crosshair");
		cross.transform.localScale = Vector3.one * 0.5f;
		Host.Frame();
		cross.gameObject.SetActive(false);
		cross.gameObject.SetActive(true);
		Assert.Equal(Vector3.one, cross.transform.localScale);
		Host.Frame(0.1f);
		Assert.Equal(0.9f, cross.transform.localScale.x, 4);
		Scene.Frames(100, 0.1f);
		Assert.Equal(0.5f, cross.transform.localScale.z, 4);
	}

	[Theory]
	[InlineData(Mouse_look.RotationAxes.MouseXAndY, 300f, 15f)]
	[InlineData(Mouse_look.RotationAxes.MouseX, 0f, 15f)]
	[InlineData(Mouse_look.RotationAxes.MouseY, 300f, 0f)]
	public void J19_mouse_look_turns_by_its_axes_clamped_and_not_while_stuck(Mouse_look.RotationAxes axes, float pitch, float yaw)
	{
		Scene.New();
		Mouse_look look = Scene.Add<Mouse_look>("cam");
		look.axes = axes;
		Input.SetAxis("Mouse X", 1f);
		Input.SetAxis("Mouse Y", 10f);
		Host.Frame();
		Assert.Equal(new Vector3(pitch, yaw, 0f), look.transform.localEulerAngles);
		look.SendMessage("set_player_stuck_mode", true);
		Input.SetAxis("Mouse X", -30f);
		Host.Frame();
		Assert.Equal(new Vector3(pitch, yaw, 0f), look.transform.localEulerAngles);
	}

	[Fact]
	public void J20_a_ceiling_above_lowers_the_camera_by_the_overlap_and_clear_sky_brings_it_back()
	{
		Scene.New();
		baisse_la_tete head = Scene.Add<baisse_la_tete>("player");
		GameObject cam = Scene.MainCamera(new Vector3(0f, 1.7f, 0f));
		cam.transform.parent = head.transform;
		GameObject ceiling = GameObject.CreatePrimitive(PrimitiveType.Cube);
		ceiling.transform.position = new Vector3(0f, 0.85f, 0f);
		Scene.Frames(300, 0.05f);
		Assert.Equal(1.6f, cam.transform.localPosition.y, 3);
		ceiling.SetActive(false);
		Scene.Frames(300, 0.05f);
		Assert.Equal(1.7f, cam.transform.localPosition.y, 2);
	}

	[Fact]
	public void J21_walking_into_a_zone_eases_the_field_of_view_and_tells_the_walk_speed_then_restores_them_and_the_floor_sends_nothing()
	{
		Scene.New();
		GameObject cam = Scene.MainCamera(Vector3.zero);
		cam.AddComponent<cam_FOV_interpolator>();
		Recorder walker = Scene.Add<Recorder>("walker");
		GameObject zone = GameObject.CreatePrimitive(PrimitiveType.Cube);
		zone.transform.localScale = Vector3.one * 10f;
		zone.GetComponent<Collider>().isTrigger = true;
		behav_changer_in_collider changer = zone.AddComponent<behav_changer_in_collider>();
		changer.CamFovChangerObject = cam;
		changer.WalkerObject = walker.gameObject;
		changer.FOV = 40f;
		GameObject floor = GameObject.CreatePrimitive(PrimitiveType.Cube);
		floor.transform.localScale = new Vector3(50f, 1f, 50f);
		floor.transform.position = new Vector3(0f, -5f, 0f);
		GameObject body = GameObject.CreatePrimitive(PrimitiveType.Cube);
		body.AddComponent<Rigidbody>();
		body.transform.position = new Vector3(20f, 0f, 0f);
		Host.Frame();

		body.transform.position = Vector3.zero;
		Scene.Frames(100, 0.1f);
		Assert.Equal(40f, cam.GetComponent<Camera>().fieldOfView, 2);
		body.transform.position = new Vector3(20f, 0f, 0f);
		Scene.Frames(100, 0.1f);
		Assert.Equal(60f, cam.GetComponent<Camera>().fieldOfView, 2);
		Assert.Equal(new[] { "set_walk_speed:3", "set_walk_speed:-1" }, walker.got);
	}
}

/*
 * Tests for the app-control scripts, each starting from Scene.New and an _App_and_UI_control
 * object built by App, then advancing time with Host.Frame, Host.Run or Scene.Frames before
 * checking recorded messages, labels, button states and transforms. FadingText and Menu add the
 * shared pieces some tests need. J1 shows an order the code relies on: broadcasts sent before the
 * first frame are held, and are delivered only once a frame has run with App_control present.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AppJobsTests
{
	static App_control App()
	{
		GameObject go = new GameObject("_App_and_UI_control");
		go.AddComponent<global_settings_script>();
		return go.AddComponent<App_control>();
	}

	/// <summary>
	/// The Text and the timed_fading_text that writes to it share the app object, so the returned
	/// Text is where a test reads what the fading text shows.
	/// </summary>
	static Text FadingText(App_control app)
	{
		Text text = app.gameObject.AddComponent<Text>();
		app.gameObject.AddComponent<timed_fading_text>().txt = text;
		return text;
	}

	/// <summary>
	/// Gives the menu button an Animator to record its show and hide triggers, and sets delay to
	/// zero, unlike the button J6 builds, which keeps its own delay.
	/// </summary>
	static btn Menu(string name)
	{
		btn b = Scene.Add<btn>(name);
		b.gameObject.AddComponent<Animator>();
		b.delay = 0f;
		return b;
	}

	[Fact]
	public void J1_messages_wait_for_app_control_then_reach_the_active_objects_of_every_root_but_seagulls_and_destroyed()
	{
		Scene.New();
		App();
		Recorder root = Scene.Add<Recorder>("root"), hidden = Scene.Add<Recorder>("hidden"), inactive = Scene.Add<Recorder>("inactive");
		Recorder child = Scene.Add<Recorder>("child"), gull = Scene.Add<Recorder>("gull"), editor = Scene.Add<Recorder>("editor");
		Recorder gone = Scene.Add<Recorder>("gone");
		child.transform.parent = root.transform;
		inactive.transform.parent = root.transform;
		inactive.gameObject.SetActive(false);
		hidden.gameObject.SetActive(false);
		gull.tag = "Seagull";
		editor.tag = "EditorOnly";
		// Both broadcasts come before any frame, so nothing has arrived yet.
		GlobalMessenger.BroadcastMsg("set_fly_mode", true);
		GlobalMessenger.BroadcastMsg("set_fly_mode", false);
		Assert.Empty(root.got);

		// One frame replays both messages in order to root and its active child; hidden and
		// inactive were inactive then and get nothing.
		Host.Frame();
		string[] replayed = { "set_fly_mode:True", "set_fly_mode:False" };
		Assert.Equal(replayed, root.got);
		Assert.Equal(replayed, child.got);
		Assert.Empty(hidden.got);
		Assert.Empty(inactive.got);
		Object.DestroyImmediate(gone.gameObject);
		hidden.gameObject.SetActive(true);
		// After the first frame a broadcast arrives at once, with no frame, and now reaches the
		// reactivated hidden object; child.got[2] is the entry after the two replayed ones.
		GlobalMessenger.BroadcastMsg("set_icons_state", true);
		Assert.Equal("set_icons_state:True", child.got[2]);
		Assert.Equal(new[] { "set_icons_state:True" }, hidden.got);
		// The Seagull and the EditorOnly object received nothing at any point, not even the
		// replayed messages.
		Assert.Empty(gull.got);
		Assert.Empty(editor.got);
		Assert.DoesNotContain(Debug.messages, m => m.StartsWith("Error"));
	}

	[Fact]
	public void J2_triggers_mode_cycles_discrete_all_off_and_back_with_its_label()
	{
		Scene.New();
		App_control app = App();
		Text text = FadingText(app);
		GameObject cam = new GameObject("cam");
		scene_interaction_script look = cam.AddComponent<scene_interaction_script>();
		Host.Frame();

		string[] labels = { "Montrer tous les déclencheurs", "Cacher tous les déclencheurs", "Montrer les déclencheurs visés" };
		bool[,] states = { { true, true }, { false, false }, { true, false } };
		// Each swap moves to the next of three modes: first triggers and icons on, then both off,
		// then triggers on and icons off, each with its own label.
		for (int i = 0; i < 3; i++)
		{
			app.swap_triggers_state();
			Assert.Equal(labels[i], text.text);
			Assert.Equal(states[i, 0], Scene.Field<bool>(look, "triggers_enabled"));
			Assert.Equal(states[i, 1], Scene.Field<bool>(look, "icons_enabled"));
		}
	}

	[Fact]
	public void J3_freezes_are_counted_and_mouse_look_is_stuck_while_any_is_held()
	{
		Scene.New();
		App();
		GameObject cam = new GameObject("cam");
		cam.AddComponent<Mouse_look>();
		btn menu = Menu("menu"), help = Menu("help");
		Host.Frame();
		// Two menus open hold two freezes; closing one still leaves one held, so a Mouse X of 1
		// leaves the camera unrotated.
		menu.BTN_clicked();
		help.BTN_clicked();
		menu.close_children();
		Input.SetAxis("Mouse X", 1f);
		Host.Frame();
		Assert.Equal(Quaternion.identity.eulerAngles, cam.transform.localEulerAngles);

		// Closing the second menu releases the last freeze, and the next frame turns the camera to
		// a local y of 15 degrees.
		help.close_children();
		Host.Frame();
		Assert.Equal(15f, cam.transform.localEulerAngles.y, 3);
	}

	[Fact]
	public void J4_joystick_side_shows_one_set_and_hides_the_other()
	{
		Scene.New();
		App_control app = App();
		app.GOS_for_left_joy = new[] { new GameObject("left") };
		app.GOS_for_right_joy = new[] { new GameObject("right") };
		app.set_joy_on_left(true);
		Assert.True(app.GOS_for_left_joy[0].activeSelf);
		Assert.False(app.GOS_for_right_joy[0].activeSelf);
		app.set_joy_on_left(false);
		Assert.False(app.GOS_for_left_joy[0].activeSelf);
		Assert.True(app.GOS_for_right_joy[0].activeSelf);
	}

	[Fact]
	public void J5_quit_stops_the_hosts_loop()
	{
		Scene.New();
		App_control app = App();
		Host.Frame();
		app.quit_app();
		// Run is given ten seconds, but the quit request ends it before Time.time reaches 0.1.
		Host.Run(10f);
		Assert.True(Application.quitRequested);
		Assert.True(Time.time < 0.1f);
	}

	[Fact]
	public void J6_menu_button_shows_calls_within_delay_then_hides_and_closes_children_without_delay()
	{
		Scene.New();
		App();
		Recorder player = Scene.Add<Recorder>("player");
		btn menu = Scene.Add<btn>("menu");
		Animator anim = menu.gameObject.AddComponent<Animator>();
		int calls = 0;
		menu.func_to_call_when_clicked.AddListener(() => calls++);
		Host.Frame();

		// The first click fires show_btn; after a second click 60 frames later the listener has
		// run only once.
		menu.BTN_clicked();
		Assert.Equal(new[] { "show_btn" }, anim.triggers);
		Scene.Frames(60);
		menu.BTN_clicked();
		Assert.Equal(1, calls);
		// 210 frames after opening the button is still shown; by 250 it has hidden itself, sent
		// hide_btn and released the player freeze it set.
		Scene.Frames(150);
		Assert.True(menu.btn_state);
		Scene.Frames(40);
		Assert.False(menu.btn_state);
		Assert.Equal(new[] { "show_btn", "hide_btn" }, anim.triggers);
		Assert.Equal(new[] { "freeze_player:True", "freeze_player:False" }, player.got.FindAll(m => m.StartsWith("freeze")));

		// With sub under top, clicking top again closes sub as well as top.
		btn top = Menu("top"), sub = Menu("sub");
		sub.transform.parent = top.transform;
		Host.Frame();
		top.BTN_clicked();
		sub.BTN_clicked();
		top.BTN_clicked();
		Assert.False(sub.btn_state);
		Assert.False(top.btn_state);
	}

	[Fact]
	public void J7_fading_text_shows_then_fades_then_empties()
	{
		Scene.New();
		App_control app = App();
		Text text = FadingText(app);
		Host.Frame();
		// The text appears at once at full alpha; after Scene.Frames(6, 1f) alpha is 2/3, and
		// after Scene.Frames(3, 1f) the text is empty and the Text disabled.
		GlobalMessenger.BroadcastMsg("show_fading_text", "bonjour");
		Assert.Equal(("bonjour", 1f), (text.text, text.color.a));
		Scene.Frames(6, 1f);
		Assert.Equal(2f / 3f, text.color.a, 3);
		Scene.Frames(3, 1f);
		Assert.Equal("", text.text);
		Assert.False(text.enabled);
	}
}

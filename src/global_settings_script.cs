/*
 * At start this clears the messenger's stored root objects so they are gathered again, hides the
 * first-move object, turns fog on, and applies the launch arguments (program, fullscreen 0/1,
 * resolution index, quality) with Screen.SetResolution and QualitySettings.SetQualityLevel when
 * parse_arguments accepts them. While any key is held, it destroys that object once, and the
 * P or keypad plus and M or keypad minus keys move time_of_day, which wraps within 0 to 24.
 */
using UnityEngine;

public class global_settings_script : MonoBehaviour
{
    public GameObject GoToDisableAtFirstMove;
    public GameObject[] GOs_to_enable_while_run;

    public float largeur_min_menu=180;
    public GameObject splash_end;

	public float time_of_day= 12f; // format : 24;

    void Start()
    {
        GlobalMessenger.reset_global_messenger_on_zoning();

	    if(GoToDisableAtFirstMove!=null)
			GoToDisableAtFirstMove.SetActive(false);
		
		
		RenderSettings.fog =true;

		bool fs = false;
		int x = 0, y = 0, qual = QualitySettings.GetQualityLevel();
		if (parse_arguments(System.Environment.GetCommandLineArgs(), ref fs, ref x, ref y, ref qual))
		{
			Screen.SetResolution(x, y, fs);
			QualitySettings.SetQualityLevel(qual);
		}
    }

    /// <summary>
    /// Reads four launch arguments. args[0] is not read, args[1] must be 0 or 1, and args[2] picks
    /// a resolution. The out values are written only on success, and int.Parse throws on text that
    /// is not a number.
    /// </summary>
    bool parse_arguments(string[] args, ref bool fs, ref int x, ref int y, ref int qual)
    {
        int fullscreen_value;
        bool isFulscreen;
        int res_param;
        int resx, resy;


        int[] res_x_common = { 640, 800, 1024, 1280, 1600 };
        int[] res_y_common = { 480, 600, 768, 1024, 1200 };
        Resolution[] resolutions = Screen.resolutions;


        // verification minimale.
        if (args == null)
        {
            return false;
        }

        if (args.Length != 4)
        {
            return false;
        }
        if ((args[0] == null) || (args[1] == null) || (args[2] == null) || (args[3] == null))
        {
            return false;
        }

        // fulscreen_value 
        fullscreen_value = int.Parse(args[1]);
        if ((fullscreen_value != 0) && (fullscreen_value != 1))
        {
            return false;
        }
        if (fullscreen_value == 0)
        {
            isFulscreen = false;
        }
        else
        {
            isFulscreen = true;
        }

        // resolution (respect de la resolution) 
        res_param = int.Parse(args[2]);

        if (isFulscreen)
        {
            // When fullscreen, args[2] is an index into the monitor's reported resolutions.
            if ((res_param < 0) || (res_param >= resolutions.Length))
            {
                return false;
            }
            resx = resolutions[res_param].width;
            resy = resolutions[res_param].height;
        }
        else
        {
            if ((res_param < 0) || (res_param >= res_x_common.Length))
            {
                return false;
            }
            // When windowed, args[2] indexes the fixed table, so 2 gives 1024×768.
            resx = res_x_common[res_param];
            resy = res_y_common[res_param];
        }

        // qualite
        int qual_value = int.Parse(args[3]);
        if ((qual_value >= 0) && (qual_value <= 5))
        {
            qual = qual_value;
        }


		fs=isFulscreen;
		x=resx;
		y=resy;
			
			
        return true;
    }



	void Update ()
	{
		if(Input.anyKey)
        {
            if (GoToDisableAtFirstMove != null)
            {
                GoToDisableAtFirstMove.SetActive(false);
                // The field is set to null afterwards, so this block runs only on the first key
                // press.
                DestroyImmediate(GoToDisableAtFirstMove);
                GoToDisableAtFirstMove = null;
            }

			if((Input.GetKey(KeyCode.KeypadPlus))||(Input.GetKey(KeyCode.P)))
			{
				// 1/60 of an hour: each frame a key is held adds one minute. For
				// example, 23.99 becomes 24.0067, which wraps to 0.0067.
				time_of_day+=1f/60f;
				if(time_of_day>=24)
				{
					time_of_day-=24f;
				}
				
			}

			if((Input.GetKey(KeyCode.KeypadMinus))||(Input.GetKey(KeyCode.M)))
			{
				time_of_day-=1f/60f;
				if(time_of_day<0)
				{
					time_of_day+=24f;
				}
				
			}
        }
		
	}
	
	
}

/*
 * Sends a named message with an optional parameter to every collected root GameObject, and
 * BroadcastMessage carries it down each root's whole hierarchy. Messages sent before
 * AllowGlobalMessengerToStart has collected the roots are queued and then replayed in order on
 * that call. reset_global_messenger_on_zoning empties the root list so the next start call
 * collects the roots again; queued messages are kept. All of this state is static and shared by
 * every caller.
 */
using UnityEngine;
using System.Collections.Generic;



class temp_stored_message
{
    public string msg;
    public object param;
}

public class GlobalMessenger : MonoBehaviour
{
    static List<GameObject> topmost_GOs = new List<GameObject>();
    static bool topmost_objects_grabbed = false;
	static List<temp_stored_message> stacked_messages_till_startup= new List<temp_stored_message>();

    public GlobalMessenger()
    {
    }

    public static void BroadcastMsg(string msg, System.Object param = null)
    {
        if (topmost_objects_grabbed)
        {
            foreach (GameObject go in topmost_GOs)
            {
                // Skips roots that were destroyed after they were collected.
                if (go)
                {
                    // DontRequireReceiver keeps objects without a matching method from raising
                    // errors.
                    go.BroadcastMessage(msg, param, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        else
        {
            temp_stored_message t= new temp_stored_message();
            t.msg=msg;
            t.param=param;
            stacked_messages_till_startup.Add(t);
        }


    }



// done on change of zone.

    public static void reset_global_messenger_on_zoning()
    {
        while (topmost_GOs.Count > 0)
        {
            topmost_GOs.RemoveAt(0);
        }
        topmost_objects_grabbed = false;
    }


    // enregistre les objets racines de la scene au premier appel,
    // puis diffuse les messages stockés en attendant le démarrage.
    public static void AllowGlobalMessengerToStart()
    {
        if (!topmost_objects_grabbed)
        {
            // FindObjectsOfTypeAll also returns inactive objects, so hidden roots receive messages
            // too.
            GameObject[] allObjs = (GameObject[])Resources.FindObjectsOfTypeAll(typeof(GameObject));
            foreach (GameObject go in allObjs)
            {
                if (go.transform != null)
                {
                    if (go.transform.parent == null)
                    {

                        // Roots tagged Seagull or EditorOnly never receive broadcasts.
                        if ((go.tag != "Seagull") && (go.tag != "EditorOnly"))
                        {
                            topmost_GOs.Add(go);
                        }
                    }
                }
            }
            topmost_objects_grabbed = true;
        }

		if(stacked_messages_till_startup.Count!=0)
		{
			while(stacked_messages_till_startup.Count!=0)
			{
				// The roots are already collected at this point, so this sends right away and does
				// not queue the message again.
				BroadcastMsg(stacked_messages_till_startup[0].msg,stacked_messages_till_startup[0].param);
            	stacked_messages_till_startup.RemoveAt(0);
			}
		
		}
		
    }

}

/*
 * When a collider enters this trigger volume, sends the configured FOV and walk speed to the two
 * target objects. On exit it sends -1 to both, which cam_FOV_interpolator.change_FOV treats as a
 * return to the camera's starting FOV.
 */
using UnityEngine;

/* Code à placer sur un volume ne pouvant se faire collider
*/
public class behav_changer_in_collider : MonoBehaviour
{
    public GameObject CamFovChangerObject;
    public GameObject WalkerObject;
    public float FOV = 50;
    public float WalkSpeed = 3;

    void OnTriggerEnter(Collider other)
    {
        CamFovChangerObject.SendMessage("change_FOV", this.FOV);
        WalkerObject.SendMessage("set_walk_speed", this.WalkSpeed);
    }

    void OnTriggerExit(Collider other)
    {
        CamFovChangerObject.SendMessage("change_FOV", -1f);
        WalkerObject.SendMessage("set_walk_speed", -1f);
    }
}

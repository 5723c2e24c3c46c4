/*
 * Receives animation events and drives player and rescued-friend visuals through the
 * GameController singleton. Scale methods do not animate anything themselves: they write
 * startScale, endScale and lerpPlayerScale on myController, and whatever reads those fields
 * performs the lerp. Visibility methods switch the player body mesh or the friend's skinned mesh
 * renderer. Player methods check enterExitController.playerState and friend visibility methods
 * check rescueController.rescueState, so an event on the wrong animation changes nothing.
 */
using UnityEngine;
public class AnimationEventsHandler : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Acts only in the Exit state. It starts from the current localScale, so the lerp begins
    /// wherever the scale is now, and ends at Vector3.one. The flag is set last, after both
    /// endpoints are in place.
    /// </summary>
    public void IncreasePlayerScale()
    {
        print(Singleton<GameController>.Instance.myController.enterExitController.playerState);
        if (Singleton<GameController>.Instance.myController.enterExitController.playerState.Equals(EnterExitController.PlayerState.Exit))
        {
            Singleton<GameController>.Instance.myController.endScale = Vector3.one;
            Singleton<GameController>.Instance.myController.startScale = Singleton<GameController>.Instance.myController.player.transform.localScale;
            Singleton<GameController>.Instance.myController.lerpPlayerScale = true;
        }
    }
    /// <summary>
    /// Acts only in the InCar state. The target is a uniform scale built from playerCarInScale, so
    /// a value of 0.3 gives (0.3, 0.3, 0.3).
    /// </summary>
    public void DecreasePlayerScale()
    {
        print("Decrease"+Singleton<GameController>.Instance.myController.enterExitController.playerState);
        if (Singleton<GameController>.Instance.myController.enterExitController.playerState.Equals(EnterExitController.PlayerState.InCar))
        {
            Singleton<GameController>.Instance.myController.startScale = Singleton<GameController>.Instance.myController.player.transform.localScale;
            Singleton<GameController>.Instance.myController.endScale = new Vector3(Singleton<GameController>.Instance.myController.enterExitController.playerCarInScale, Singleton<GameController>.Instance.myController.enterExitController.playerCarInScale, Singleton<GameController>.Instance.myController.enterExitController.playerCarInScale);
            Singleton<GameController>.Instance.myController.lerpPlayerScale = true;
        }
    }

    /// <summary>
    /// The mesh is hidden only while the state is InCar, so the same event on an exit animation
    /// leaves the body visible.
    /// </summary>
    public void PlayerSetActiveFalse()
    {
        if (Singleton<GameController>.Instance.myController.enterExitController.playerState.Equals(EnterExitController.PlayerState.InCar))
        {

            Singleton<GameController>.Instance.playerController.PlayerBodyMesh(false);
        }
    }
    public void PlayerSetActiveTrue()
    {
        if (Singleton<GameController>.Instance.myController.enterExitController.playerState.Equals(EnterExitController.PlayerState.Exit))
        {

            Singleton<GameController>.Instance.playerController.PlayerBodyMesh(true);
        }
    }

    /// <summary>
    /// Unlike the player methods, this method and DecreaseFriendsScale do no state check here. Any
    /// condition is left to rescueController.
    /// </summary>
    public void IncreaseFriendsScale()
    {
        print("Animation Eveent ");
        Singleton<GameController>.Instance.myController.rescueController.IncreaseScale();
    }
    public void DecreaseFriendsScale()
    {
        print("Animation Eveent ");

        Singleton<GameController>.Instance.myController.rescueController.DecreaseScale();
    }
    public void FriendsSetActiveFalse()
    {
        if (Singleton<GameController>.Instance.myController.rescueController.rescueState.Equals(RescueController.RescueState.InCar)) {
            // Only the renderer's enabled flag changes. The friend object stays active.
            Singleton<GameController>.Instance.myController.rescueController.skinMeshRender.enabled=false;
            print("false+gameobject");
        }
    }

    public void FriendsSetActiveTrue()
    {
        if (Singleton<GameController>.Instance.myController.rescueController.rescueState.Equals(RescueController.RescueState.Exit))
        {
            Singleton<GameController>.Instance.myController.rescueController.skinMeshRender.enabled = true;
            print("true +gameobject");
        }
    }
}

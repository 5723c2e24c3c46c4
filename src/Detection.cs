/*
 * Clears the way for a trigger volume: AI-driven cars that enter or stay in it are paused, and
 * civilians that enter are stopped. While a CarPicker collider overlaps it, the player input
 * controller found at enable time receives CarPicker(false) on every physics step.
 */
using UnityEngine;

public class Detection : MonoBehaviour {
    public PlayerInputCtrl inputCTRL;
    public AudioClip PickUpSound;
    void OnEnable()
    {
        // Finds the first active PlayerInputCtrl in the scene each time this component is enabled;
        // the result is null if there is none.
        inputCTRL= FindObjectOfType<PlayerInputCtrl>();

    }
    void OnTriggerEnter(Collider Coll)
    {
        if (Coll.gameObject.tag.Equals("Car") )
        {
            print("RCC car :" + Coll.gameObject.name);
            // Searches parents too, so a car's child collider still finds the controller higher
            // up.
            CarAIController carAI = Coll.gameObject.GetComponentInParent<CarAIController>();
            if (carAI && carAI.carControl.Equals(CarAIController.CarControl.AiDriving))
            {
                print("Ai mangaer  stops");
                carAI.PauseCar();
            }
        }else if(Coll.gameObject.tag.Equals("Civilian") )
        {
            CivilianAIController civ = Coll.gameObject.GetComponent<CivilianAIController>();
            // isStop is checked so StopOnPath is not called on a civilian that is already stopped.
            if(civ && !civ.isStop)
            {
                civ.StopOnPath();
            }
        }
        print(Coll.gameObject.tag);
    }
    void OnTriggerStay(Collider Coll)
    {
        if (Coll.gameObject.tag == "CarPicker" && inputCTRL)
        {
            inputCTRL.CarPicker(false);
        }
        // Repeating the check while the car overlaps pauses a car that switches to AI driving
        // after it entered.
        if (Coll.gameObject.tag.Equals("Car"))
        {
            CarAIController carAI = Coll.gameObject.GetComponentInParent<CarAIController>();
            if (carAI && carAI.carControl.Equals(CarAIController.CarControl.AiDriving))
            {
                print("Ai mangaer  stops");
                carAI.PauseCar();
            }
        }

    }
}

/*
 * Drives a menu car from the start marker toward the end marker. On reaching the EndPos trigger it
 * hides itself, hands control to MainMenuCarsMove and snaps back to the start pose, ready for the
 * stop-point run when shown again.
 */
using UnityEngine;

public class MainMenuCarsMoveForward : MonoBehaviour
{
    private void Start()
    {

        // Positions the car chosen by MainMenu.counterCars, which need not be the object this
        // script sits on.
        MainMenu.instance.allFormulaOneCars[MainMenu.counterCars].transform.position = MainMenu.instance.startCar.transform.position;
        MainMenu.instance.allFormulaOneCars[MainMenu.counterCars].transform.rotation = MainMenu.instance.startCar.transform.rotation;
    }
    private void FixedUpdate()
    {

        transform.position = Vector3.MoveTowards(transform.position, MainMenu.instance.endCar.transform.position, 15 * Time.deltaTime);


    }
    public void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "EndPos")
        {
            transform.gameObject.SetActive(false);
            GetComponent<MainMenuCarsMove>().enabled = true;
            GetComponent<MainMenuCarsMoveForward>().enabled = false;
            transform.position = MainMenu.instance.startCar.transform.position;
            transform.rotation = MainMenu.instance.startCar.transform.rotation;
            print("show me the trigger value");
        }

    }

}

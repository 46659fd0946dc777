/*
 * Slides this car toward the menu's stop point each physics step and, once it touches the StopPos
 * trigger, makes both car-selection buttons clickable.
 */
using UnityEngine;

public class MainMenuCarsMove : MonoBehaviour
{

    private void FixedUpdate()
    {  print("update check!!!");


        // At most 13 units per second, so the car eases to a halt on the target.
        transform.position = Vector3.MoveTowards(transform.position, MainMenu.instance.stopCar.transform.position, 13 * Time.deltaTime);


    }
    public void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "StopPos")
        {
            MainMenu.instance.leftcarbtn.GetComponent<UnityEngine.UI.Button>().interactable = true;
            MainMenu.instance.rightcarbtn.GetComponent<UnityEngine.UI.Button>().interactable = true;

        }

    }

}

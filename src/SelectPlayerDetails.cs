using UnityEngine;

public class SelectPlayerDetails : MonoBehaviour
{
    // assgin in editor
    public GameObject[] showDriverDetails;


    /// <summary>
    /// Shows one random driver card; the int Range excludes Length, so the index stays valid.
    /// </summary>
    void Start()
    {
        // random index between 0 and number of driver details

        showDriverDetails[Random.Range(0, showDriverDetails.Length)].SetActive(true);
    }
}

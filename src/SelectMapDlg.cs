using UnityEngine;

/// <summary>
/// Map choice dialog; back() closes it by destroying the whole object.
/// </summary>
public class SelectMapDlg : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void back()
    {
        Destroy(this.gameObject);
    }
}

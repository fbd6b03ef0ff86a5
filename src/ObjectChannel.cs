/*
 * Shows or hides the stake channel buttons based on the fourth launch argument. Awake reads
 * GlobalStaticData.arguments and does nothing when there are three or fewer entries, leaving the
 * objects as they are set in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectChannel : MonoBehaviour {
    [SerializeField]
    private GameObject objChannel10;
    [SerializeField]
    private GameObject objChannel100;
    [SerializeField]
    private GameObject objChannel200;
    [SerializeField]
    private GameObject objChannel300;
    [SerializeField]
    private GameObject objChannel500;
    [SerializeField]
    private GameObject objChannel1000;
    [SerializeField]
    private GameObject objChannel2000;
    [SerializeField]
    private GameObject objChannel3000;

    // Use this for initialization
    void Awake ()
    {
        string[] strArray = GlobalStaticData.arguments;
		if( strArray.Length>3 )
        {
            // Only the exact string "1" selects the full set. Any other value, such as "0" or "2",
            // shows only the 10 and 100 channels.
            if( strArray[3]=="1" )
            {
                this.SetChannel(true);
            }
            else
            {
                this.SetChannel(false);
            }
        }
	}

    private void SetChannel( bool _bDifficult )
    {
        // The difficult mode enables all eight channels, while the other mode keeps the two lowest
        // and hides the other six.
        if( _bDifficult )
        {
            objChannel10.SetActive(true);
            objChannel100.SetActive(true);
            objChannel200.SetActive(true);
            objChannel300.SetActive(true);
            objChannel500.SetActive(true);
            objChannel1000.SetActive(true);
            objChannel2000.SetActive(true);
            objChannel3000.SetActive(true);
        }
        else
        {
            objChannel10.SetActive(true);
            objChannel100.SetActive(true);
            objChannel200.SetActive(false);
            objChannel300.SetActive(false);
            objChannel500.SetActive(false);
            objChannel1000.SetActive(false);
            objChannel2000.SetActive(false);
            objChannel3000.SetActive(false);
        }
    }
}

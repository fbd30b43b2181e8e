using UnityEngine;
using GameSave;
using UnityEngine.UI;

/// <summary>
/// Both methods have empty bodies, so this component does nothing.
/// </summary>
public class SaveData : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

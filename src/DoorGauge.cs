/*
 * Keeps a counter from 0 to 9 changed by the increase and decrease buttons. The label is written
 * at once, and Update turns the counter into the image's fill fraction.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DoorGauge : MonoBehaviour
{
    public Image fillImage;
    [HideInInspector]public int fillNumber;
    private float fillAmount;
    public TextMeshProUGUI fillNumberText;

    // Start is called before the first frame update
    void Start()
    {
        fillImage.fillAmount = 0;
        fillNumber = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if(fillNumber > 0)
        {
            // Divides by 9 so the full range maps onto 0 to 1; for example, 3 gives about 0.333.
            fillImage.fillAmount = fillNumber/9f;
        }
        else
        {
            fillImage.fillAmount = 0;
        }
    }

    public void IncreaseFillNumber()
    {
        if(fillNumber < 9)
        {
            fillNumber++;
            fillNumberText.text = fillNumber.ToString();
        }
    }

    public void DecreaseFillNumber()
    {
        if (fillNumber > 0)
        {
            fillNumber--;
            fillNumberText.text = fillNumber.ToString();
        }
    }
    
}

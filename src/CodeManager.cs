using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// Keypad buffer of digits that are sent as one int.
/// </summary>
public class CodeManager : MonoBehaviour
{
    public TextMeshProUGUI codeText;
    public int maxLength;

    // Start is called before the first frame update
    void Start()
    {
        codeText.text = "";
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ResetCodeText()
    {
        codeText.text = "";
    }

    public void UndoText()
    {
        if (codeText.text.Length > 0)
        {
            codeText.text = codeText.text.Remove(codeText.text.Length - 1);
        }
    }

    //Ajoute à la chaine de caractères les numéros, tant que ça n'excède pas la valeur maxLength
    public void AddNumber(int number)
    {
        if (codeText.text.Length < maxLength)
        {
            // maxLength must stay at 9 digits or fewer, or int.Parse overflows on the send.
            codeText.text += number.ToString();
        }
        
    }

    public void SendNumber(GameObject destObject)
    {

        if(codeText.text != "")
        {
            //envoie le numéro à tous les scripts de l'objet de destination (registre ou baston menu) qui le réceptionnent de l'autre coté
            destObject.SendMessageUpwards("ReceiveNumber", int.Parse(codeText.text), SendMessageOptions.DontRequireReceiver);
        }
    }

}

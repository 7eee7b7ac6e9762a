using UnityEngine;
using TMPro;

public class Indices : MonoBehaviour
{
    //Ajouter des scriptables objects (IndiceDialog) dedans. Les scriptables objects doivent être storés dans la doc resource
    [Header("Insert here all the solutions (IndiceDialog) you need")]
    public IndiceDialog[] indicesArray;
    [Header("Indice Box properties")]
    public GameObject IndiceBox;
    public TextMeshProUGUI cardNumber;
    public TextMeshProUGUI cardSolution;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Shows the hint whose cardNumber matches; if several match, the last one wins, and an unknown
    /// number shows an invalid-number message.
    /// </summary>
    public void ReceiveNumber(int number)
    {
        bool messageFound = false;

        foreach (IndiceDialog indice in indicesArray)
        {
            if (number == indice.cardNumber)
            {
                messageFound = true;
                //update gameObject
                IndiceBox.SetActive(true);
                cardNumber.text = "Indice de la carte: " + indice.cardNumber;
                cardSolution.text = indice.solution;
            }
        }

        if (messageFound == false)
        {
            IndiceBox.SetActive(true);
            cardNumber.text = "Numéro invalide";
            cardSolution.text = "Entrez un numéro de carte valide.";
        }


    }
}

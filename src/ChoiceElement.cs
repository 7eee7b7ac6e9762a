using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// One fight card: five symbol cells that rotate as a ring.
/// </summary>
public class ChoiceElement : MonoBehaviour
{
    [HideInInspector]
    public BastonChoice myBastonChoice;
    public Image[] bastonCells = new Image[5];
    public TextMeshProUGUI cardNumberText;
    public Image mainCell;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //Récupère le baston choice de l'autre script et met à jour l'affichage du sprite
    public void SetChoiceElement(BastonChoice newBastonChoice)
    {
        myBastonChoice = newBastonChoice;
        //On update les symboles avec les noms correspondants
        for (int i = 0; i < bastonCells.Length; i++)
        {
            // Expects at least as many symbolSprites as bastonCells, or this throws.
            bastonCells[i].sprite = newBastonChoice.symbolSprites[i];
        }

        cardNumberText.text = myBastonChoice.cardNumber.ToString();
    }

    public void MoveRight()
    {
        //On crée un tempArray avec aucun élément pour le moment afin de prendre le système des indices
        Sprite[] tempArray = new Sprite[5];

        //Les sprites vont suivre l'ordre croissant (meme principe que pour le moveRight du Runescircle)
        for (int i = 0; i < bastonCells.Length; i++)
        {
            //s'il arrive à la fin du tableau, ça attribut l'index 0. sinon ça assigne l'index plus un          
            if (i == bastonCells.Length - 1)
            {
                // Rotates one step down: cell i moves to i+1 and the last wraps to 0; for example
                // A,B,C,D,E becomes E,A,B,C,D.
                tempArray[0] = bastonCells[i].sprite;
            }
            else
            {
                tempArray[(i + 1)] = bastonCells[i].sprite;
            }
        }


        //Une fois que les <index> de tempArray sont remplacés avec les données correspondantes, on applique le tout dans notre liste principal
        //on met a jour le symbol à modifier avec les données du tempArray
        for (int i = 0; i < bastonCells.Length; i++)
        {
            bastonCells[i].sprite = tempArray[i];
        }

    }

    public void MoveLeft()
    {
        //On crée un tempArray avec aucun élément pour le moment afin de prendre le système des indices
        Sprite[] tempArray = new Sprite[5];

        //Les sprites vont suivre l'ordre décroissant (meme principe que pour le moveLeft du Runescircle)
        for (int i = 0; i < bastonCells.Length; i++)
        {
            //s'il est 0, alors il passe au dernier index. sinon il assigne l'index i - 1
            if (i == 0)
            {
                // Rotates one step up: the first wraps to the last; for example A,B,C,D,E becomes
                // B,C,D,E,A.
                tempArray[(bastonCells.Length - 1)] = bastonCells[i].sprite;
            }
            else
            {
                tempArray[(i - 1)] = bastonCells[i].sprite;
            }
        }


        //Une fois que les <index> de tempArray sont remplacés avec les données correspondantes, on applique le tout dans notre liste principal
        //on met a jour le symbol à modifier avec les données du tempArray
        for (int i = 0; i < bastonCells.Length; i++)
        {
            bastonCells[i].sprite = tempArray[i];
        }

    }

}

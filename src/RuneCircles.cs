using UnityEngine;
using UnityEngine.UI;

//Pour chaque <cell> dans l'indicationCircle, il faut une position différente.
//Par défaut les positions sont à 0, donc sprite 1 pour chaque. Lorsqu'on rotate, il passe au sprite suivant
public class RuneCircles : MonoBehaviour
{

    /// <summary>
    /// One rotating wheel with eight symbols at 45 degrees each; position tracks which symbol faces
    /// the result cell.
    /// </summary>
    [Header("Enter Above the sprite for each runes. Clockwise (right to left)")]
    public Sprite[] symbolsForRotation = new Sprite[8];

    [Header("Index of the right symbol of rune, between 0 and 7")]
    public int indexCorrectSymbol;
    [HideInInspector]
    public int position;
    //Check the updated value of the position ===> current sprite & move circles for the launching

    // Start is called before the first frame update
    void Start()
    {
        position = 0;
    }

    public void MoveRight()
    {
        // Rotating to the right lowers the index, wrapping 0 to 7, so position stays in step with
        // the -45 degree turn.
        position--;
        //Technique de reset : s'il est à une position inferieur à 0, il passe à 7, sinon il continu à descendre
        if(position < 0)
        {
            position = 7;
        }

        transform.rotation *= Quaternion.AngleAxis(-45, Vector3.forward);
    }

    public void MoveLeft()
    {
        // Rotating to the left raises the index, wrapping 7 to 0, the same way.
        position++;
        //S'il dépasse 7, il revient à 0, sinon il continu
        if(position > 7)
        {
            position = 0;
        }

        transform.rotation *= Quaternion.AngleAxis(45, Vector3.forward);
    }

}

using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A counter button that can drift and bounce inside two border points. correctHit is recomputed
/// every frame from the current count.
/// </summary>
public class ZangdarFightButton : MonoBehaviour
{
    [Header("Solution (nbHit) for this button")]
    public int correctNumber;                                                              // solution a trouver pour valider le compteur
    [Space]
    public TextMeshProUGUI nbHitText;                                                      // affichage a l'écran de nbHit de ce bouton

    /// <summary>
    /// Captured once at Start. The label is mirrored to -x while the button sits at positive local
    /// x, so it stays on the inner side.
    /// </summary>
    private float baseXTextposition;                                                       // après inversion, récupère la position x du texte

    private int nbHit;                                                                     // valeur du nbHit
    [Header("Valeur maximum pouvant être atteinte par le compteur de touche")]
    public int maxHit;                                                                     // max avant d'être remis a 0
    public bool correctHit;                                                                // recupère si le texte correspond au chiffre demandé pour chaque bouton

    private Vector2 direction;                                                             // défini la direction du bouton dans sa trajectoire
    private Vector3 baseDirection;                                                         // récupère la direction de base au début du jeu pour la fr revenir

    [Header("Si les boutons peuvent bouger")]
    public bool canMove;                                                                   // si on veut que les boutons se mettent a bouger
    [Header("Si une inversion du nbHit doit avoir lieu")]
    public bool invertText;                                                                // si on veut que le texte s'inverse sur les boutons au dessus de l'ecran
    [Header("Les deux points, définissent les limites de l'écran")]
    public GameObject borderLeftTop;                                                       // limite écran haut gauche
    public GameObject borderRightBottom;                                                   // limite écran bas droite

    // Start is called before the first frame update
    void Start()
    {
        nbHit = 0;                                                                         // la première variable par défaut est 0
        nbHitText.text = nbHit.ToString();                                                 // affichage dans le texte
        baseXTextposition = nbHitText.rectTransform.localPosition.x;                       // après inversion récupère la position x du texte


        // At most 5 tries to get a speed between 0.3 and 0.9. If all five miss, the last random
        // vector is kept even if it is nearly zero. The Vector3 is stored into a Vector2, which
        // drops z.
        int i = 0;                                                                         // boucle limitant le nb de fois à 5

        do
        {
            direction = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0);      // défini la direction de manière aléatoire
            i += 1;
        }
        while ((direction.magnitude < 0.3f || direction.magnitude > 0.9f) && i < 5);       // jusqu'a ce que la boucle réponde faux
        baseDirection = direction;                                                         // récupère la direction enregistrée par boucle
    }

    // Update is called once per frame
    void Update()
    {


        if (invertText)                                                                          // si on doit inverser le texte
        {
            if (transform.localPosition.x > 0)                                                   // si le bouton est du coté droit de sa zone de déplacement
            {
                nbHitText.rectTransform.localPosition = new Vector3(-baseXTextposition, nbHitText.rectTransform.localPosition.y, nbHitText.rectTransform.localPosition.z);  // le texte prend la position opposée a celle du bouton
            }
            else
            {
                nbHitText.rectTransform.localPosition = new Vector3(baseXTextposition, nbHitText.rectTransform.localPosition.y, nbHitText.rectTransform.localPosition.z);   // si le bouton est du coté gauche, le texte reste positionné du bon coté
            }
        }


        if (canMove)                                                                             // si les boutons sont capables de se déplacer, la méthode entière se répeat sur les 4 axes d'écran
        {

            // borderLeftTop gives the minimum x and maximum y, and borderRightBottom the maximum x
            // and minimum y, all in world space. Only the sign of the direction flips. The
            // position is not moved back inside.
            if (transform.position.x < borderLeftTop.transform.position.x)                       // permet les rebonds du bouton sur son aquarium
            {
                direction.x = -direction.x;
            }

            if (transform.position.x > borderRightBottom.transform.position.x)
            {
                direction.x = -direction.x;
            }

            if (transform.position.y > borderLeftTop.transform.position.y)
            {
                direction.y = -direction.y;
            }

            if (transform.position.y < borderRightBottom.transform.position.y)
            {
                direction.y = -direction.y;
            }

            // The step is per frame and not scaled by deltaTime. A speed of 0.5 at 60 fps moves 30
            // units per second, and twice that at 120 fps.
            transform.position += new Vector3(direction.x, direction.y, 0);                      // fait bouger les boutons en x et y simultanéïement
        }
        // This is read by ZangdarAttack, so a click only counts from the next frame's Update.
        if (nbHit == correctNumber)                                                              // si la valeur du hit reste bonne tant que vrai le bouton reste bon
        {
            correctHit = true;
        }
        else
        {
            correctHit = false;                                                                  // la prochaine frame si le num est changé passe faux
        }
    }

    public void IncreaseNbHitText()                                                              // méthode augmentation du compteur de hit
    {
        nbHit += 1;                                                                              // incremente de 1 par appel
        // The count wraps. With maxHit 3 it cycles 0, 1, 2, 3, 0, so correctNumber must lie
        // between 0 and maxHit to be reachable.
        if (nbHit > maxHit)                                                                      // si la valeur max est atteinte
        {
            nbHit = 0;                                                                           // retour a 0
        }
        nbHitText.text = nbHit.ToString();                                                       // update texte a chaque appel du bouton
    }
}

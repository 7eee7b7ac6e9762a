using UnityEngine;

//Rajouter menuname pour faire apparaitre un menu à l'affichage depuis unity
[CreateAssetMenu(fileName = "New Indice", menuName = "IndiceDialog")]
public class IndiceDialog : ScriptableObject
{
    public int cardNumber;
    public string cardName;
    /// <summary>
    /// Hint content for one card, looked up by the number typed on the keypad.
    /// </summary>
    public Sprite cardImage;
    public string solution;
}

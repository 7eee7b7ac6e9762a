using UnityEngine;

[CreateAssetMenu(fileName = "New BastonChoice", menuName = "BastonChoice")]
public class BastonChoice : ScriptableObject
{
    public int cardNumber;
    public int indexCorrectSprite;
    //indexList going top to down, mettre array size = 5
    public Sprite[] symbolSprites = new Sprite[5];
}

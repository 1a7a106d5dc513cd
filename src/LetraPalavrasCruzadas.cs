using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One letter box of the word search: PalavrasCruzadas copies it for each cell, writes its letter and
/// colours, and maps a raycast hit back to the grid through posX and posY.
/// </summary>
public class LetraPalavrasCruzadas : MonoBehaviour
{
    public char caractere;
    public Text text;
    public Image image;
    public int posX;
    public int posY;
}

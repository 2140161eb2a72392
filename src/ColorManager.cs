/*
 * On Awake, tints each Text in the three text arrays green, red or yellow. Each Image in the three
 * image arrays becomes black, red or green, all at alpha 200 of 255, so the buttons show partly
 * transparent.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorManager : MonoBehaviour
{
    //UI colors Text
    public Text[] textgreens;
    public Text[] textreds;
    public Text[] textyellows;
    //UI colors Image
    public Image[] movebuttons;
    public Image[] redbuttons;
    public Image[] greenbuttons;

    /// <summary>
    /// Awake runs before any Start on scene load, so the colors are set before the UI is first
    /// drawn.
    /// </summary>
    void Awake()
    {
        //changing UI text colors
        foreach (Text textgreen in textgreens)
        {
            textgreen.color = Color.green;
        }
        foreach (Text textred in textreds)
        {
            textred.color = Color.red;
        }
        foreach (Text textyellow in textyellows)
        {
            textyellow.color = Color.yellow;
        }

        //changing UI image colors
        foreach (Image movebutton in movebuttons)
        {
            movebutton.color = new Color32(0, 0, 0, 200); //byte values 0 to 255
        }
        foreach (Image redbutton in redbuttons)
        {
            redbutton.color = new Color32(255, 0, 0, 200);
        }
        foreach (Image greenbutton in greenbuttons)
        {
            greenbutton.color = new Color32(0, 255, 0, 200);
        }
    }
}

/*
 * Fades a sprite in from transparent while its red, green and blue values drift up and down, and
 * writes the result to the object's SpriteRenderer every frame. The channels are kept on a 0 to
 * 255 scale inside a Color and turned into bytes of a Color32 at the end of Update. Each bool flag
 * sets whether its channel is currently rising or falling.
 */
using UnityEngine;

public class PanelBG : MonoBehaviour
{
    public bool change_color_r = false;
    public bool change_color_g = false;
    public bool change_color_b = false;

    public Color altcolor = Color.white;

    void Start()
    {
       
        changeColor();
        gameObject.GetComponent<SpriteRenderer>().color = altcolor;

    }


    void Update()
    {

        // Alpha rises by 4 per frame, not per second. From 0 it reaches 252 after 63 frames and is
        // set to 255 on the 64th.
        if (altcolor.a < 252)
        {
            altcolor.a += 4;
        }
        else
        {
            altcolor.a = 255;
        }



        if (change_color_r)
        {

            altcolor.r += 5 * Time.deltaTime;

            if (altcolor.g > 252)
            {

                change_color_r = false;
            }


        }
        else if (!change_color_r)
        {
            altcolor.r -= 5 * Time.deltaTime;

            if (altcolor.g < 50)
            {

                change_color_r = true;
            }


        }


        if (change_color_g)
        {

           
            // Green moves 10 units per second, so a fall from 255 to below 50 takes about 20.5
            // seconds before its flag turns it around. Blue, at 3 per second, needs about 68
            // seconds for the same span.
            altcolor.g += 10 * Time.deltaTime;

            if (altcolor.g > 252)
            {

                change_color_g = false;
            }


        }
        else if (!change_color_g)
        {

            
            altcolor.g -= 10 * Time.deltaTime;

            if (altcolor.g < 50)
            {

                change_color_g = true;
            }


        }


        if (change_color_b)
        {
            altcolor.b += 3 * Time.deltaTime;

            if (altcolor.b > 252)
            {

                change_color_b = false;
            }


        }
        else if (!change_color_b)
        {
            altcolor.b -= 3 * Time.deltaTime;

            if (altcolor.b < 50)
            {

                change_color_b = true;
            }


        }


        gameObject.GetComponent<SpriteRenderer>().color = new Color32((byte)altcolor.r, (byte)altcolor.g, (byte)altcolor.b, (byte)altcolor.a);

    }


    /// <summary>
    /// Resets to white with alpha 0, so the fade in Update starts from invisible.
    /// </summary>
    public void changeColor()
    {
        altcolor.g = 255;
        altcolor.r = 255;
        altcolor.b = 255;
        altcolor.a = 0;

    }


}

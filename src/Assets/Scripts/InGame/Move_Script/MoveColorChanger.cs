/*
 * Pulses the alpha of one child sprite at a time, spins two images, and uses a coroutine to switch
 * which child pulses. Awake collects this object's transforms, finds each object by name and hides
 * all but the first. The static Common_no, shared by every instance, names the child that Update
 * pulses and that ColorChangeStopForPrivouse clears. colorChangeNow stops the pulse, clears the
 * old child, then activates the new one and restarts the pulse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class MoveColorChanger : MonoBehaviour
{

    public Transform[] Color_obj;

    public GameObject[] Color_G_obj;

    public bool change_now;
    private static int Common_no = 1;

    public Transform[] roundedImg;

    private bool toggleChange = true;

    // Use this for initialization
    void Awake()
    {
        Color_obj = GetComponentsInChildren<Transform>();

        for (int i = 0; i <= Color_obj.Length - 1; i++)
        {

            // Color_G_obj must already be at least as long as the transform list, because it is
            // filled by index and never resized.
            Color_G_obj[i] = GameObject.Find(Color_obj[i].name);

            if (i != 0)
            {

                Color_G_obj[i].SetActive(false);
            }



        }
    }

    void Update()
    {

        roundedImg[0].Rotate(new Vector3(0, 0, 6.0f));
        roundedImg[1].Rotate(new Vector3(0, 0, 6.0f));

        if (change_now)
        {
            if (toggleChange)
            {
                // Alpha steps by 5 as a byte but is tested as a float. Rising from 0 it stops at
                // 230 (about 0.902), and falling it stops at 25 (about 0.098), so the pulse cycles
                // between those two values.
                if (Color_G_obj[Common_no].GetComponent<SpriteRenderer>().color.a <= 0.9)
                {

                    Color32 col = Color_G_obj[Common_no].GetComponent<SpriteRenderer>().color;

                    col.a += 5;

                    Color_G_obj[Common_no].GetComponent<SpriteRenderer>().color = col;
                }
                else
                {
                    toggleChange = false;
                }

            }
            else
            {
                if (Color_G_obj[Common_no].GetComponent<SpriteRenderer>().color.a >= 0.1)
                {

                    Color32 col = Color_G_obj[Common_no].GetComponent<SpriteRenderer>().color;

                    col.a -= 5;

                    Color_G_obj[Common_no].GetComponent<SpriteRenderer>().color = col;
                }
                else
                {
                    toggleChange = true;
                }
            }



        }



    }



    public void colorChangeNow(int number)
    {

        change_now = false;
        StartCoroutine(color_Normal(number));

    }

    IEnumerator color_Normal(int number)
    {

        if (number == 0)
        {
            // Index 0 is never pulsed, so a request for 0 is treated as 1.
            number = 1;
        }
       
        ColorChangeStopForPrivouse();
        yield return new WaitForSeconds(0.1f);
        // The clear runs again after the wait, so it also hides whichever child Common_no names at
        // that moment, such as one set by an overlapping call.
        ColorChangeStopForPrivouse();
        Common_no = number;
        Color_G_obj[number].SetActive(true);
        change_now = true;

    }


    public void ColorChangeStopForPrivouse()
    {

        Color32 col = Color_G_obj[Common_no].GetComponent<SpriteRenderer>().color;
        col.a = 0;
        Color_G_obj[Common_no].GetComponent<SpriteRenderer>().color = col;
        Color_G_obj[Common_no].SetActive(false);

    }



}

/*
 * Drives the main menu of a four-seat board game: it shows saved statistics, lets the user pick a
 * name and preset arrangements of player avatars and house sprites, and opens or closes the rules
 * and settings panels along with ad banners. A player preset writes four sprites into each of the
 * XMLDatabase avatar arrays and updates the matching scene images, and a house preset does the
 * same for the house sprites and the p1id–p4id indices. The sele_tr and sele_house flags stay true
 * until the user picks a preset, and GameStart then applies the p9select and H5select defaults.
 * Running totals and seat indices live in PlayerPrefs behind static properties, so every read and
 * write goes straight to storage. Start must run before any selection method, because it looks up
 * dbimgcall and audiocall.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Evvirio
{
    public class MainController : MonoBehaviour
    {
        public GameObject Mainpanel;
        public GameObject Rulespanel;
        /// <summary>
        /// Full-size avatar sprites read by the player presets by index 0 to 7, so the array needs
        /// at least eight entries.
        /// </summary>
        public Sprite[] PlayerIcon;
        /// <summary>
        /// Parallel set to PlayerIcon, indexed the same way, used for avatarImg1 and for UserImg
        /// and p2Img.
        /// </summary>
        public Sprite[] PlayerIcon1;
        /// <summary>
        /// House sprites read by index 0 to 3 by every house preset.
        /// </summary>
        public Sprite[] HouseIcon;
        /// <summary>
        /// Menu buttons for the house presets; whitehouseall resets four of them, so at least four
        /// are needed.
        /// </summary>
        public GameObject[] H_Icon;
        /// <summary>
        /// Menu buttons for player presets p1 to p8; whiteall resets indices 0 to 7, so at least
        /// eight are needed.
        /// </summary>
        public GameObject[] plyrIcon;
        /// <summary>
        /// True while no player preset has been picked; GameStart then applies p9select.
        /// </summary>
        public bool sele_tr = true;
        /// <summary>
        /// True while no house preset from H1 to H4 has been picked; GameStart then applies
        /// H5select.
        /// </summary>
        public bool sele_house = true;
        /// <summary>
        /// Found on the "Main Camera" object in Start; every preset method writes into its sprite
        /// arrays.
        /// </summary>
        private XMLDatabase dbimgcall;
        public Text UserName;
        public InputField IfUser;
        public Text m_totalmat;
        public Text m_totwin;
        public Text m_totloss;
        public Text m_totamount;
        /// <summary>
        /// Index of the last player preset applied: 0 to 7 for p1select to p8select, 8 for
        /// p9select.
        /// </summary>
        public static int player_method_no;
        /// <summary>
        /// Cleared in Start and set by GameStart.
        /// </summary>
        public static bool Quticheck;
        [Header("Animator For Setting Control")]
        public GameObject Setting_panel_ani;
        /// <summary>
        /// True while the settings panel is closed, so the next toggle opens it.
        /// </summary>
        bool status_obj;
        public Animator sett_Ani_obj;
        /// <summary>
        /// Gate for the settings toggle; false during the one-second closing animation so clicks
        /// are ignored.
        /// </summary>
        bool st_obj;
        public Image continueImg;
        /// <summary>
        /// Public, but Start replaces it with the Audiobg found on "adiomg".
        /// </summary>
        public Audiobg audiocall;
        void Start()
        {
            // A missing key counts as "No", so a fresh install shows the continue button greyed
            // out (77,77,77); any other value shows it white.
            if (PlayerPrefs.GetString("ResumeHere", "No").Equals("No"))
            {
                continueImg.color = new Color32(77, 77, 77, 255);
            }
            else
            {
                continueImg.color = new Color32(255, 255, 255, 255);
            }
            // Throws if no object named "adiomg" exists or it lacks an Audiobg, which leaves the
            // rest of Start undone.
            audiocall = GameObject.Find("adiomg").GetComponent<Audiobg>();
            status_obj = true;
            Setting_panel_ani.SetActive(false);
            Quticheck = false;
            MoveController.SetBool("gamecontinue", false);
            dbimgcall = GameObject.Find("Main Camera").GetComponent<XMLDatabase>();
            // Calls firtime by name through Unity's Invoke, so renaming firtime breaks this call
            // without a compile error.
            Invoke("firtime", 0f);
            // Both flags are raised again so a fresh menu load uses the default presets unless the
            // user picks others.
            sele_tr = true;
            sele_house = true;
            st_obj = true;
        }


        void Update()
        {

        }

        /// <summary>
        /// Initializes the stored statistics once per install and then shows them on the menu.
        /// </summary>
        public void firtime()
        {

            // The firsttime flag guards the reset so that later menu loads keep the saved totals.
            if (!MoveController.GetBool("firsttime"))
            {
                MoveController.SetBool("firsttime", true);
                MoveController.SetBool("soundTest", true);
                Debug.Log("Initialize");
                Totalmat = 0;
                Totalwin = 0;
                Totalloss = 0;
                TotalAmount = 0;
                TotalHome = 0;
                // Seat house indices start as identity 0,1,2,3, the same mapping H1select and
                // H5select write.
                p1id = 0;
                p2id = 1;
                p3id = 2;
                p4id = 3;

            }
            // Runs on every call, not only the first, and also sets sele_tr back to true.
            RefreshViewText();
        }

        /// <summary>
        /// Maps a stored preset number back to its method: playerM 0 to 8 calls p1select to
        /// p9select, houseM 0 to 4 calls H1select to H5select. The numbering matches
        /// player_method_no and house_method_no, so passing those values reapplies the same
        /// presets; values outside these ranges change nothing.
        /// </summary>
        public void selectedmethods(int playerM, int houseM)
        {

            switch (playerM)
            {

                case 0:
                    {
                        p1select();
                        break;
                    }
                case 1:
                    {
                        p2select();
                        break;
                    }
                case 2:
                    {
                        p3select();
                        break;
                    }
                case 3:
                    {
                        p4select();
                        break;
                    }
                case 4:
                    {
                        p5select();
                        break;
                    }
                case 5:
                    {
                        p6select();
                        break;
                    }
                case 6:
                    {
                        p7select();
                        break;
                    }
                case 7:
                    {
                        p8select();
                        break;
                    }
                case 8:
                    {
                        p9select();
                        break;
                    }
            }
            switch (houseM)
            {

                case 0:
                    {
                        H1select();
                        break;
                    }
                case 1:
                    {
                        H2select();
                        break;
                    }
                case 2:
                    {
                        H3select();
                        break;
                    }
                case 3:
                    {
                        H4select();
                        break;
                    }
                case 4:
                    {
                        H5select();
                        break;
                    }

            }
        }

        #region "Save as playerprefs one"
        /// <summary>
        /// Each property below reads and writes PlayerPrefs directly with no caching; GetInt
        /// returns 0 for a key that was never set. The match count is stored under the key
        /// "TotalMatch", not "Totalmat".
        /// </summary>
        public static int Totalmat
        {
            set { PlayerPrefs.SetInt("TotalMatch", value); }
            get { return PlayerPrefs.GetInt("TotalMatch"); }
        }

        public static int Totalwin
        {
            set { PlayerPrefs.SetInt("Totalwin", value); }
            get { return PlayerPrefs.GetInt("Totalwin"); }
        }
        public static int Totalloss
        {
            set { PlayerPrefs.SetInt("Totalloss", value); }
            get { return PlayerPrefs.GetInt("Totalloss"); }
        }
        public static int TotalAmount
        {
            set { PlayerPrefs.SetInt("TotalAmount", value); }
            get { return PlayerPrefs.GetInt("TotalAmount"); }
        }
        public static int TotalHome
        {
            set { PlayerPrefs.SetInt("TotalHome", value); }
            get { return PlayerPrefs.GetInt("TotalHome"); }
        }

        /// <summary>
        /// p1id to p4id hold, per seat, the HouseIcon index that seat uses; each house preset keeps
        /// house_ID[k] equal to HouseIcon[p(k+1)id].
        /// </summary>
        public static int p1id
        {
            set { PlayerPrefs.SetInt("p1id", value); }
            get { return PlayerPrefs.GetInt("p1id"); }
        }
        public static int p2id
        {
            set { PlayerPrefs.SetInt("p2id", value); }
            get { return PlayerPrefs.GetInt("p2id"); }
        }
        public static int p3id
        {
            set { PlayerPrefs.SetInt("p3id", value); }
            get { return PlayerPrefs.GetInt("p3id"); }
        }
        public static int p4id
        {
            set { PlayerPrefs.SetInt("p4id", value); }
            get { return PlayerPrefs.GetInt("p4id"); }
        }
        #endregion
        /// <summary>
        /// Index of the last house preset applied: 0 to 3 for H1select to H4select, 4 for H5select.
        /// </summary>
        public static int house_method_no = 0;

        /// <summary>
        /// Stops the menu music, hides the main panel and marks the game as running, then fills in
        /// any preset the user did not choose. Because RefreshViewText re-arms sele_tr, a player
        /// pick made before the last refresh is overwritten here by p9select.
        /// </summary>
        public void GameStart()
        {
            audiocall.stopBgPlay();
            Quticheck = true;
            Mainpanel.SetActive(false);
            MoveController.SetBool("gamecontinue", true);
            if (sele_tr)
            {
                p9select();
            }
            if (sele_house)
            {
                H5select();
            }

        }

        /// <summary>
        /// Only acts when ResumeHere is exactly "Yes"; otherwise the click does nothing and the
        /// menu stays visible.
        /// </summary>
        public void GameContinue()
        {
            if (PlayerPrefs.GetString("ResumeHere", "No").Equals("Yes"))
            {
                audiocall.stopBgPlay();
                Mainpanel.SetActive(false);
            }
        }

        /// <summary>
        /// Clears the green highlight from all eight player preset buttons before one is marked
        /// again.
        /// </summary>
        public void whiteall()
        {
            plyrIcon[0].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            plyrIcon[1].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            plyrIcon[2].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            plyrIcon[3].GetComponent<Image>().color = new Color32(255, 255, 255, 255);

            plyrIcon[4].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            plyrIcon[5].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            plyrIcon[6].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            plyrIcon[7].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }
        /// <summary>
        /// Clears the grey highlight from the four house preset buttons.
        /// </summary>
        public void whitehouseall()
        {
            H_Icon[0].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            H_Icon[1].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            H_Icon[2].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            H_Icon[3].GetComponent<Image>().color = new Color32(255, 255, 255, 255);

        }

        /// <summary>
        /// Default player preset: avatars 0, 6, 4, 2 for seats 0 to 3. Unlike p1select to p8select
        /// it touches no button highlight or scene image and leaves sele_tr unchanged.
        /// </summary>
        public void p9select()
        {
            dbimgcall.avatarImg[0] = PlayerIcon[0];
            dbimgcall.avatarImg[1] = PlayerIcon[6];
            dbimgcall.avatarImg[2] = PlayerIcon[4];
            dbimgcall.avatarImg[3] = PlayerIcon[2];

            dbimgcall.avatarImg1[0] = PlayerIcon1[0];
            dbimgcall.avatarImg1[1] = PlayerIcon1[6];
            dbimgcall.avatarImg1[2] = PlayerIcon1[4];
            dbimgcall.avatarImg1[3] = PlayerIcon1[2];
            player_method_no = 8;
        }

        /// <summary>
        /// Default house arrangement, the identity mapping; like H1select's data but with no
        /// highlight or scene image update and sele_house left as is.
        /// </summary>
        public void H5select()
        {
            dbimgcall.house_ID[0] = HouseIcon[0];
            dbimgcall.house_ID[1] = HouseIcon[1];
            dbimgcall.house_ID[2] = HouseIcon[2];
            dbimgcall.house_ID[3] = HouseIcon[3];
            p1id = 0;
            p2id = 1;
            p3id = 2;
            p4id = 3;
            house_method_no = 4;
        }

        /// <summary>
        /// Player presets p1select to p5select give seats 0 to 3 four consecutive icons starting at
        /// the preset's own index, e.g. p3select uses 2,3,4,5. Each highlights its button, fills
        /// avatarImg and avatarImg1 with the same indices, then updates the menu images and the
        /// p1–p4 SpriteRenderers, so all of those objects must be active or Find returns null.
        /// </summary>
        public void p1select()
        {
            whiteall();
            plyrIcon[0].GetComponent<Image>().color = new Color32(21, 221, 39, 255);
            dbimgcall.avatarImg[0] = PlayerIcon[0];
            dbimgcall.avatarImg[1] = PlayerIcon[1];
            dbimgcall.avatarImg[2] = PlayerIcon[2];
            dbimgcall.avatarImg[3] = PlayerIcon[3];

            dbimgcall.avatarImg1[0] = PlayerIcon1[0];
            dbimgcall.avatarImg1[1] = PlayerIcon1[1];
            dbimgcall.avatarImg1[2] = PlayerIcon1[2];
            dbimgcall.avatarImg1[3] = PlayerIcon1[3];
            // UserImg and p2Img take the PlayerIcon1 sprite (the same one as avatarImg1[0] and
            // [2]), while p1Img and p3Img take the PlayerIcon sprite from avatarImg.
            GameObject.Find("UserImg").GetComponent<Image>().sprite = PlayerIcon1[0];
            GameObject.Find("p1Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[1];
            GameObject.Find("p2Img").GetComponent<Image>().sprite = PlayerIcon1[2];
            GameObject.Find("p3Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[3];
            GameObject.Find("p1").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[0];
            GameObject.Find("p2").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[1];
            GameObject.Find("p3").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[2];
            GameObject.Find("p4").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[3];

            // Records the preset as 0 and marks the choice as made so GameStart will not replace
            // it.
            player_method_no = 0;
            sele_tr = false;

        }
        public void p2select()
        {
            whiteall();
            plyrIcon[1].GetComponent<Image>().color = new Color32(21, 221, 39, 255);
            dbimgcall.avatarImg[0] = PlayerIcon[1];
            dbimgcall.avatarImg[1] = PlayerIcon[2];
            dbimgcall.avatarImg[2] = PlayerIcon[3];
            dbimgcall.avatarImg[3] = PlayerIcon[4];

            dbimgcall.avatarImg1[0] = PlayerIcon1[1];
            dbimgcall.avatarImg1[1] = PlayerIcon1[2];
            dbimgcall.avatarImg1[2] = PlayerIcon1[3];
            dbimgcall.avatarImg1[3] = PlayerIcon1[4];
            GameObject.Find("UserImg").GetComponent<Image>().sprite = PlayerIcon1[1];
            GameObject.Find("p1Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[1];
            GameObject.Find("p2Img").GetComponent<Image>().sprite = PlayerIcon1[3];
            GameObject.Find("p3Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[3];
            GameObject.Find("p1").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[0];
            GameObject.Find("p2").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[1];
            GameObject.Find("p3").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[2];
            GameObject.Find("p4").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[3];
            player_method_no = 1;
            sele_tr = false;
        }
        public void p3select()
        {
            whiteall();
            plyrIcon[2].GetComponent<Image>().color = new Color32(21, 221, 39, 255);
            dbimgcall.avatarImg[0] = PlayerIcon[2];
            dbimgcall.avatarImg[1] = PlayerIcon[3];
            dbimgcall.avatarImg[2] = PlayerIcon[4];
            dbimgcall.avatarImg[3] = PlayerIcon[5];

            dbimgcall.avatarImg1[0] = PlayerIcon1[2];
            dbimgcall.avatarImg1[1] = PlayerIcon1[3];
            dbimgcall.avatarImg1[2] = PlayerIcon1[4];
            dbimgcall.avatarImg1[3] = PlayerIcon1[5];
            GameObject.Find("UserImg").GetComponent<Image>().sprite = PlayerIcon1[2];
            GameObject.Find("p1Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[1];
            GameObject.Find("p2Img").GetComponent<Image>().sprite = PlayerIcon1[4];
            GameObject.Find("p3Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[3];
            GameObject.Find("p1").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[0];
            GameObject.Find("p2").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[1];
            GameObject.Find("p3").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[2];
            GameObject.Find("p4").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[3];
            player_method_no = 2;
            sele_tr = false;
        }
        public void p4select()
        {
            whiteall();
            plyrIcon[3].GetComponent<Image>().color = new Color32(21, 221, 39, 255);
            dbimgcall.avatarImg[0] = PlayerIcon[3];
            dbimgcall.avatarImg[1] = PlayerIcon[4];
            dbimgcall.avatarImg[2] = PlayerIcon[5];
            dbimgcall.avatarImg[3] = PlayerIcon[6];

            dbimgcall.avatarImg1[0] = PlayerIcon1[3];
            dbimgcall.avatarImg1[1] = PlayerIcon1[4];
            dbimgcall.avatarImg1[2] = PlayerIcon1[5];
            dbimgcall.avatarImg1[3] = PlayerIcon1[6];
            GameObject.Find("UserImg").GetComponent<Image>().sprite = PlayerIcon1[3];
            GameObject.Find("p1Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[1];
            GameObject.Find("p2Img").GetComponent<Image>().sprite = PlayerIcon1[5];
            GameObject.Find("p3Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[3];
            GameObject.Find("p1").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[0];
            GameObject.Find("p2").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[1];
            GameObject.Find("p3").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[2];
            GameObject.Find("p4").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[3];
            player_method_no = 3;
            sele_tr = false;
        }
        public void p5select()
        {
            whiteall();
            plyrIcon[4].GetComponent<Image>().color = new Color32(21, 221, 39, 255);
            dbimgcall.avatarImg[0] = PlayerIcon[4];
            dbimgcall.avatarImg[1] = PlayerIcon[5];
            dbimgcall.avatarImg[2] = PlayerIcon[6];
            dbimgcall.avatarImg[3] = PlayerIcon[7];

            dbimgcall.avatarImg1[0] = PlayerIcon1[4];
            dbimgcall.avatarImg1[1] = PlayerIcon1[5];
            dbimgcall.avatarImg1[2] = PlayerIcon1[6];
            dbimgcall.avatarImg1[3] = PlayerIcon1[7];
            GameObject.Find("UserImg").GetComponent<Image>().sprite = PlayerIcon1[4];
            GameObject.Find("p1Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[1];
            GameObject.Find("p2Img").GetComponent<Image>().sprite = PlayerIcon1[6];
            GameObject.Find("p3Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[3];
            GameObject.Find("p1").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[0];
            GameObject.Find("p2").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[1];
            GameObject.Find("p3").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[2];
            GameObject.Find("p4").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[3];
            player_method_no = 4;
            sele_tr = false;
        }
        /// <summary>
        /// From here the four indices wrap past 7: p6select uses 5,6,7,0.
        /// </summary>
        public void p6select()
        {
            whiteall();
            plyrIcon[5].GetComponent<Image>().color = new Color32(21, 221, 39, 255);
            dbimgcall.avatarImg[0] = PlayerIcon[5];
            dbimgcall.avatarImg[1] = PlayerIcon[6];
            dbimgcall.avatarImg[2] = PlayerIcon[7];
            dbimgcall.avatarImg[3] = PlayerIcon[0];

            dbimgcall.avatarImg1[0] = PlayerIcon1[5];
            dbimgcall.avatarImg1[1] = PlayerIcon1[6];
            dbimgcall.avatarImg1[2] = PlayerIcon1[7];
            dbimgcall.avatarImg1[3] = PlayerIcon1[0];
            GameObject.Find("UserImg").GetComponent<Image>().sprite = PlayerIcon1[5];
            GameObject.Find("p1Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[1];
            GameObject.Find("p2Img").GetComponent<Image>().sprite = PlayerIcon1[7];
            GameObject.Find("p3Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[3];
            GameObject.Find("p1").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[0];
            GameObject.Find("p2").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[1];
            GameObject.Find("p3").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[2];
            GameObject.Find("p4").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[3];
            player_method_no = 5;
            sele_tr = false;
        }
        /// <summary>
        /// p7select is not a plain rotation: seats get 6,7,1,0.
        /// </summary>
        public void p7select()
        {
            whiteall();
            plyrIcon[6].GetComponent<Image>().color = new Color32(21, 221, 39, 255);
            dbimgcall.avatarImg[0] = PlayerIcon[6];
            dbimgcall.avatarImg[1] = PlayerIcon[7];
            dbimgcall.avatarImg[2] = PlayerIcon[1];
            dbimgcall.avatarImg[3] = PlayerIcon[0];

            dbimgcall.avatarImg1[0] = PlayerIcon1[6];
            dbimgcall.avatarImg1[1] = PlayerIcon1[7];
            dbimgcall.avatarImg1[2] = PlayerIcon1[1];
            dbimgcall.avatarImg1[3] = PlayerIcon1[0];
            GameObject.Find("UserImg").GetComponent<Image>().sprite = PlayerIcon1[6];
            GameObject.Find("p1Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[1];
            GameObject.Find("p2Img").GetComponent<Image>().sprite = PlayerIcon1[1];
            GameObject.Find("p3Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[3];
            GameObject.Find("p1").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[0];
            GameObject.Find("p2").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[1];
            GameObject.Find("p3").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[2];
            GameObject.Find("p4").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[3];
            player_method_no = 6;
            sele_tr = false;
        }
        /// <summary>
        /// p8select takes every other icon after 7: seats get 7,2,4,6.
        /// </summary>
        public void p8select()
        {
            whiteall();
            plyrIcon[7].GetComponent<Image>().color = new Color32(21, 221, 39, 255);
            dbimgcall.avatarImg[0] = PlayerIcon[7];
            dbimgcall.avatarImg[1] = PlayerIcon[2];
            dbimgcall.avatarImg[2] = PlayerIcon[4];
            dbimgcall.avatarImg[3] = PlayerIcon[6];

            dbimgcall.avatarImg1[0] = PlayerIcon1[7];
            dbimgcall.avatarImg1[1] = PlayerIcon1[2];
            dbimgcall.avatarImg1[2] = PlayerIcon1[4];
            dbimgcall.avatarImg1[3] = PlayerIcon1[6];
            GameObject.Find("UserImg").GetComponent<Image>().sprite = PlayerIcon1[7];
            GameObject.Find("p1Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[1];
            // PlayerIcon1[4] here equals avatarImg1[2], keeping p2Img in step with the second
            // avatar set like the other presets.
            GameObject.Find("p2Img").GetComponent<Image>().sprite = PlayerIcon1[4];
            GameObject.Find("p3Img").GetComponent<Image>().sprite = dbimgcall.avatarImg[3];
            GameObject.Find("p1").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[0];
            GameObject.Find("p2").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[1];
            GameObject.Find("p3").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[2];
            GameObject.Find("p4").GetComponent<SpriteRenderer>().sprite = dbimgcall.avatarImg[3];
            player_method_no = 7;
            sele_tr = false;
        }
        //---------------------------- select house

        public void H1select()
        {
            whitehouseall();
            H_Icon[0].GetComponent<Image>().color = new Color32(96, 96, 96, 255);
            dbimgcall.house_ID[0] = HouseIcon[0];
            dbimgcall.house_ID[1] = HouseIcon[1];
            dbimgcall.house_ID[2] = HouseIcon[2];
            dbimgcall.house_ID[3] = HouseIcon[3];
            GameObject.Find("ks_h_img").GetComponent<Image>().sprite = dbimgcall.house_ID[0];
            GameObject.Find("p1house").GetComponent<Image>().sprite = dbimgcall.house_ID[1];
            GameObject.Find("p2house").GetComponent<Image>().sprite = dbimgcall.house_ID[2];
            GameObject.Find("p3house").GetComponent<Image>().sprite = dbimgcall.house_ID[3];
            p1id = 0;
            p2id = 1;
            p3id = 2;
            p4id = 3;
            house_method_no = 0;
            sele_house = false;
        }
        public void H2select()
        {
            whitehouseall();
            H_Icon[1].GetComponent<Image>().color = new Color32(96, 96, 96, 255);
            dbimgcall.house_ID[0] = HouseIcon[1];
            dbimgcall.house_ID[1] = HouseIcon[2];
            dbimgcall.house_ID[2] = HouseIcon[3];
            // H2select rotates by one: seats get houses 1,2,3,0, so p4id becomes 0.
            dbimgcall.house_ID[3] = HouseIcon[0];
            GameObject.Find("ks_h_img").GetComponent<Image>().sprite = dbimgcall.house_ID[0];
            GameObject.Find("p1house").GetComponent<Image>().sprite = dbimgcall.house_ID[1];
            GameObject.Find("p2house").GetComponent<Image>().sprite = dbimgcall.house_ID[2];
            GameObject.Find("p3house").GetComponent<Image>().sprite = dbimgcall.house_ID[3];
            p1id = 1;
            p2id = 2;
            p3id = 3;
            p4id = 0;
            house_method_no = 1;
            sele_house = false;
        }
        public void H3select()
        {
            whitehouseall();
            H_Icon[2].GetComponent<Image>().color = new Color32(96, 96, 96, 255);
            // H3select swaps the first and third houses: seats get 2,1,0,3.
            dbimgcall.house_ID[0] = HouseIcon[2];
            dbimgcall.house_ID[1] = HouseIcon[1];
            dbimgcall.house_ID[2] = HouseIcon[0];
            dbimgcall.house_ID[3] = HouseIcon[3];
            GameObject.Find("ks_h_img").GetComponent<Image>().sprite = dbimgcall.house_ID[0];
            GameObject.Find("p1house").GetComponent<Image>().sprite = dbimgcall.house_ID[1];
            GameObject.Find("p2house").GetComponent<Image>().sprite = dbimgcall.house_ID[2];
            GameObject.Find("p3house").GetComponent<Image>().sprite = dbimgcall.house_ID[3];
            p1id = 2;
            p2id = 1;
            p3id = 0;
            p4id = 3;
            house_method_no = 2;
            sele_house = false;
        }
        public void H4select()
        {
            whitehouseall();
            H_Icon[3].GetComponent<Image>().color = new Color32(96, 96, 96, 255);
            // H4select gives seats houses 3,0,2,1.
            dbimgcall.house_ID[0] = HouseIcon[3];
            dbimgcall.house_ID[1] = HouseIcon[0];
            dbimgcall.house_ID[2] = HouseIcon[2];
            dbimgcall.house_ID[3] = HouseIcon[1];

            GameObject.Find("ks_h_img").GetComponent<Image>().sprite = dbimgcall.house_ID[0];
            GameObject.Find("p1house").GetComponent<Image>().sprite = dbimgcall.house_ID[1];
            GameObject.Find("p2house").GetComponent<Image>().sprite = dbimgcall.house_ID[2];
            GameObject.Find("p3house").GetComponent<Image>().sprite = dbimgcall.house_ID[3];
            p1id = 3;
            p2id = 0;
            p3id = 2;
            p4id = 1;
            house_method_no = 3;
            sele_house = false;
        }

        /// <summary>
        /// Empty input falls back to "Business Man"; the name is copied both to the menu label and
        /// to MoveController.username.
        /// </summary>
        public void UsernameTextEdit()
        {
            if (IfUser.text.Equals(string.Empty))
            {
                UserName.text = "Business Man";
                MoveController.username = "Business Man";
            }
            else
            {
                UserName.text = string.Empty + IfUser.text;
                MoveController.username = "" + IfUser.text;
            }

        }
        /// <summary>
        /// Shows MoveController.username, which can be set elsewhere without going through the
        /// input field.
        /// </summary>
        public void UpdatedUsername()
        {
            UserName.text = string.Empty + MoveController.username;
        }
        public void RefreshViewText()
        {

            // Each total is read from PlayerPrefs at this moment; TotalHome is stored but not
            // shown here.
            m_totalmat.text = string.Empty + Totalmat;
            m_totwin.text = string.Empty + Totalwin;
            m_totloss.text = string.Empty + Totalloss;
            // The amount gets a "$" prefix, e.g. a stored 1500 is shown as "$1500".
            m_totamount.text = "$" + TotalAmount;
            // Re-arms the default player preset so GameStart applies p9select unless a player
            // preset is picked after this refresh.
            sele_tr = true;

        }


        /// <summary>
        /// Ads are shown only while the "ads" pref is missing or still holds its default value;
        /// here the standard banner is removed and a 320x135 native banner goes to the bottom.
        /// </summary>
        public void Rulesopen()
        {

            if (PlayerPrefs.GetString("ads", "vjads").Equals("vjads"))
            {
                admob.Admob.Instance().removeBanner("defaultBanner");
                string bannerId1 = "YOUR_ADMOB_NATIVE_BANNER_ID";
                admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(320, 135), admob.AdPosition.BOTTOM_CENTER, 0, bannerId1, "defaultNativeBanner");
            }
            Rulespanel.SetActive(true);
        }
        /// <summary>
        /// Reverses Rulesopen's layout under the same ads condition: the native banner moves to the
        /// middle and the standard banner returns to the bottom.
        /// </summary>
        public void Rulesclose()
        {
            if (PlayerPrefs.GetString("ads", "vjads").Equals("vjads"))
            {
                string bannerId1 = "YOUR_ADMOB_NATIVE_BANNER_ID";
                admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(320, 135), admob.AdPosition.MIDDLE_CENTER, 0, bannerId1, "defaultNativeBanner");
                admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.BOTTOM_CENTER, 0, "defaultBanner");
            }
            Rulespanel.SetActive(false);
        }



        /// <summary>
        /// Toggles the settings panel, but only when the game is not paused and no closing
        /// animation is running.
        /// </summary>
        public void setting_ani_controll()
        {
            if (!Scripts.CommonScripts.MenuPauseScript.paused)
            {
                if (st_obj)
                {
                    // Opening path: activate the panel before playing its animation, since an
                    // Animator on an inactive object does not play.
                    if (status_obj)
                    {
                        status_obj = false;
                        Setting_panel_ani.SetActive(true);
                        sett_Ani_obj.Play("sett_ani_innew");
                        if (PlayerPrefs.GetString("ads", "vjads").Equals("vjads"))
                        {
                            string bannerId1 = "YOUR_ADMOB_NATIVE_BANNER_ID";
                            admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(320, 135), admob.AdPosition.MIDDLE_CENTER, 0, bannerId1, "defaultNativeBanner");
                        }
                    }
                    else
                    {
                      
                        // The native banner is removed on close whether or not ads are enabled.
                        admob.Admob.Instance().removeNativeBanner("defaultNativeBanner");
                        status_obj = true;
                        // Started before the out animation; StartCoroutine runs up to the first
                        // yield at once, so st_obj is already false when this method returns.
                        StartCoroutine("sett_animation_out");
                        sett_Ani_obj.Play("SettingPanel_ani_Out");
                    }
                }
            }
        }


        /// <summary>
        /// Blocks further toggles for one second of scaled time so the out animation can finish,
        /// then hides the panel. If Time.timeScale is 0 the wait never ends and the toggle stays
        /// locked.
        /// </summary>
        IEnumerator sett_animation_out()
        {
            st_obj = false;
            yield return new WaitForSeconds(1f);
            st_obj = true;
            Setting_panel_ani.SetActive(false);
        }
    }
}

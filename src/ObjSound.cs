/*
 * Plays the sound clip for one object picked by a shape name and a numeric id, after a delay.
 * Other scripts reach the component through the static instance and start ObjShapeIS with
 * StartCoroutine, because calling it on its own runs none of its body. ObjShapeIS waits, maps the
 * name and id pair to one of the clip fields through nested switches, and starts PlayClip with no
 * extra delay. PlayClip checks AudioManager.Instance.isSoundEnabled and plays the clip once
 * through the AudioSource on this same GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Needs an AudioSource component on the same GameObject, since PlayClip fetches it with
/// GetComponent every time a clip plays. The clip fields below are set in the Inspector.
/// </summary>
public class ObjSound : MonoBehaviour
{
    /// <summary>
    /// Set by the first ObjSound to run Awake. A later copy never replaces it and is not destroyed,
    /// so that copy can still run but cannot be reached through this field.
    /// </summary>
    public static ObjSound instance;

    /// <summary>
    /// Several clips are shared across shapes. Cake is Square 2 and Circle 3, Sandwich is Square 7
    /// and Triangle 7, and Watermelon is used by Triangle, Oval and Semicircle. A field left
    /// unassigned here only matters when its shape and id are requested.
    /// </summary>
    [Header("SHapeObj Sound :")]
    public AudioClip Arrow;
    public AudioClip Ball;
    public AudioClip Burger;
    public AudioClip Cake;
    public AudioClip Disk;
    public AudioClip Coin;
    public AudioClip Cookie;
    public AudioClip Dish;
    public AudioClip Donut;
    public AudioClip Drum;
    public AudioClip Hat;
    public AudioClip Orange;
    public AudioClip Pan;
    public AudioClip PoolRing;
    public AudioClip Sunflower;
    public AudioClip Tomato;
    public AudioClip Banana;
    public AudioClip Croissant;
    public AudioClip Brinjal;
    public AudioClip RedPepper;
    public AudioClip Leaf;
    public AudioClip Moon;
    public AudioClip Heart;
    public AudioClip Balloon;
    public AudioClip Candy;
    public AudioClip Gift;
    public AudioClip Strawberry;
    public AudioClip Honeycomb;
    public AudioClip Nut;
    public AudioClip Snowflake;
    public AudioClip Hut;
    public AudioClip Signboard;
    public AudioClip Table;
    public AudioClip Barrel;
    public AudioClip Egg;
    public AudioClip Kiwi;
    public AudioClip Lemon;
    public AudioClip Pineapple;
    public AudioClip Stone;
    public AudioClip Watermelon;
    public AudioClip Book;
    public AudioClip Box;
    public AudioClip ChocolateBar;
    public AudioClip Door;
    public AudioClip Eraser;
    public AudioClip Mat;
    public AudioClip Mobile;
    public AudioClip Ruler;
    public AudioClip TissueBox;
    public AudioClip Fish;
    public AudioClip Kite;
    public AudioClip Tray;
    public AudioClip Rainbow;
    public AudioClip Umbrell;
    public AudioClip Brownie;
    public AudioClip Cushion;
    public AudioClip Dice;
    public AudioClip PhotoFrame;
    public AudioClip Rubik;
    public AudioClip Sandwich;
    public AudioClip Window;
    public AudioClip Block;
    public AudioClip Star;
    public AudioClip Starfish;
    public AudioClip Bell;
    public AudioClip Prism;
    public AudioClip Flag;
    public AudioClip Hanger;
    public AudioClip Pastry;
    public AudioClip Pizza;
    public AudioClip Setsquare;
    public AudioClip WarningSign;

    /// <summary>
    /// Awake runs before any Start, so scripts that read instance in Start find it set. Another
    /// script's Awake may run first and still find it null.
    /// </summary>
    void Awake()
    {
        if (instance == null)
            instance = this;
    }
    /// <summary>
    /// Both parameters have defaults, so callers can pass only a shape name. For example,
    /// ("Circle", 4) waits 1.2 seconds and then plays Disk. Names are matched exactly and
    /// case-sensitively, so "circle" or an unknown shape plays nothing. An id with no case in its
    /// shape also plays nothing, with no error.
    /// </summary>
    public IEnumerator ObjShapeIS(string ShapeName, int ObjId = 1, float Delay = 1.2f)
    {
        // The wait comes before the sound check in PlayClip. The enabled setting is therefore read
        // when the clip fires, not when the sound was requested.
        yield return new WaitForSeconds(Delay);

        // Square ids run from 1 to 9. Each shape numbers its own objects from 1, so the same id
        // means a different clip in each shape.
        if (ShapeName == "Square")
        {
            switch (ObjId)
            {

                case 1:
                    // Every call passes a delay of 0, because the waiting was already done above.
                    // A coroutine started here runs up to its first yield at once, so the clip
                    // plays in this same frame.
                    StartCoroutine(PlayClip(Brownie, 0));
                    break;
                case 2:
                    StartCoroutine(PlayClip(Cake, 0));
                    break;
                case 3:
                    StartCoroutine(PlayClip(Cushion, 0));
                    break;
                case 4:
                    StartCoroutine(PlayClip(Dice, 0));
                    break;
                case 5:
                    StartCoroutine(PlayClip(PhotoFrame, 0));
                    break;
                case 6:
                    StartCoroutine(PlayClip(Rubik, 0));
                    break;
                case 7:
                    StartCoroutine(PlayClip(Sandwich, 0));
                    break;
                case 8:
                    StartCoroutine(PlayClip(Window, 0));
                    break;
                case 9:
                    StartCoroutine(PlayClip(Block, 0));
                    break;
            }
        }
        else if (ShapeName == "Circle")
        {
            // Circle has the most entries, ids 1 to 15. Its id 3 plays the same Cake clip as
            // Square id 2.
            switch (ObjId)
            {
                case 1:
                    StartCoroutine(PlayClip(Ball, 0));
                    break;
                case 2:
                    StartCoroutine(PlayClip(Burger, 0));
                    break;
                case 3:
                    StartCoroutine(PlayClip(Cake, 0));
                    break;
                case 4:
                    StartCoroutine(PlayClip(Disk, 0));
                    break;
                case 5:
                    StartCoroutine(PlayClip(Coin, 0));
                    break;
                case 6:
                    StartCoroutine(PlayClip(Cookie, 0));
                    break;
                case 7:
                    StartCoroutine(PlayClip(Dish, 0));
                    break;
                case 8:
                    StartCoroutine(PlayClip(Donut, 0));
                    break;
                case 9:
                    StartCoroutine(PlayClip(Drum, 0));
                    break;
                case 10:
                    StartCoroutine(PlayClip(Hat, 0));
                    break;
                case 11:
                    StartCoroutine(PlayClip(Orange, 0));
                    break;
                case 12:
                    StartCoroutine(PlayClip(Pan, 0));
                    break;
                case 13:
                    StartCoroutine(PlayClip(PoolRing, 0));
                    break;
                case 14:
                    StartCoroutine(PlayClip(Sunflower, 0));
                    break;
                case 15:
                    StartCoroutine(PlayClip(Tomato, 0));
                    break;
            }
        }
        else if (ShapeName == "Triangle")
        {
            // Triangle ids run from 1 to 10. Ids 7 and 10 reuse Sandwich and Watermelon from other
            // shapes.
            switch (ObjId)
            {
                case 1:
                    StartCoroutine(PlayClip(Bell, 0));
                    break;
                case 2:
                    StartCoroutine(PlayClip(Prism, 0));
                    break;
                case 3:
                    StartCoroutine(PlayClip(Flag, 0));
                    break;
                case 4:
                    StartCoroutine(PlayClip(Hanger, 0));
                    break;
                case 5:
                    StartCoroutine(PlayClip(Pastry, 0));
                    break;
                case 6:
                    StartCoroutine(PlayClip(Pizza, 0));
                    break;
                case 7:
                    StartCoroutine(PlayClip(Sandwich, 0));
                    break;
                case 8:
                    StartCoroutine(PlayClip(Setsquare, 0));
                    break;
                case 9:
                    StartCoroutine(PlayClip(WarningSign, 0));
                    break;
                case 10:
                    StartCoroutine(PlayClip(Watermelon, 0));
                    break;
            }
        }
        else if (ShapeName == "Rectangle")
        {
            // Rectangle ids run from 1 to 9. All of its clips belong to this shape alone.
            switch (ObjId)
            {
                case 1:
                    StartCoroutine(PlayClip(Book, 0));
                    break;
                case 2:
                    StartCoroutine(PlayClip(Box, 0));
                    break;
                case 3:
                    StartCoroutine(PlayClip(ChocolateBar, 0));
                    break;
                case 4:
                    StartCoroutine(PlayClip(Door, 0));
                    break;
                case 5:
                    StartCoroutine(PlayClip(Eraser, 0));
                    break;
                case 6:
                    StartCoroutine(PlayClip(Mat, 0));
                    break;
                case 7:
                    StartCoroutine(PlayClip(Mobile, 0));
                    break;
                case 8:
                    StartCoroutine(PlayClip(Ruler, 0));
                    break;
                case 9:
                    StartCoroutine(PlayClip(TissueBox, 0));
                    break;
            }
        }
        else if (ShapeName == "Oval")
        {
            // Oval ids run from 1 to 9. Balloon and Candy here are also used by Heart, and Balloon
            // also by Star.
            switch (ObjId)
            {
                case 1:
                    StartCoroutine(PlayClip(Balloon, 0));
                    break;
                case 2:
                    StartCoroutine(PlayClip(Barrel, 0));
                    break;
                case 3:
                    StartCoroutine(PlayClip(Candy, 0));
                    break;
                case 4:
                    StartCoroutine(PlayClip(Egg, 0));
                    break;
                case 5:
                    StartCoroutine(PlayClip(Kiwi, 0));
                    break;
                case 6:
                    StartCoroutine(PlayClip(Lemon, 0));
                    break;
                case 7:
                    StartCoroutine(PlayClip(Pineapple, 0));
                    break;
                case 8:
                    StartCoroutine(PlayClip(Stone, 0));
                    break;
                case 9:
                    StartCoroutine(PlayClip(Watermelon, 0));
                    break;
            }
        }
        else if (ShapeName == "Pentagon")
        {
            // Pentagon has only ids 1 to 3. Any higher id falls through and plays nothing.
            switch (ObjId)
            {
                case 1:
                    StartCoroutine(PlayClip(Hut, 0));
                    break;
                case 2:
                    StartCoroutine(PlayClip(Signboard, 0));
                    break;
                case 3:
                    StartCoroutine(PlayClip(Table, 0));
                    break;
            }
        }
        else if (ShapeName == "Semicircle")
        {
            // Semicircle has ids 1 to 4. Orange and Watermelon are shared with Circle 11 and Oval
            // 9.
            switch (ObjId)
            {
                case 1:
                    StartCoroutine(PlayClip(Orange, 0));
                    break;
                case 2:
                    StartCoroutine(PlayClip(Rainbow, 0));
                    break;
                case 3:
                    StartCoroutine(PlayClip(Umbrell, 0));
                    break;
                case 4:
                    StartCoroutine(PlayClip(Watermelon, 0));
                    break;
            }
        }
        else if (ShapeName == "Crescent")
        {
            // Crescent has ids 1 to 6. Leaf at id 5 is also Heart id 5.
            switch (ObjId)
            {
                case 1:
                    StartCoroutine(PlayClip(Croissant, 0));
                    break;
                case 2:
                    StartCoroutine(PlayClip(Banana, 0));
                    break;
                case 3:
                    StartCoroutine(PlayClip(Brinjal, 0));
                    break;
                case 4:
                    StartCoroutine(PlayClip(RedPepper, 0));
                    break;
                case 5:
                    StartCoroutine(PlayClip(Leaf, 0));
                    break;
                case 6:
                    StartCoroutine(PlayClip(Moon, 0));
                    break;
            }
        }
        else if (ShapeName == "Rhombus")
        {
            // Rhombus has only ids 1 to 3.
            switch (ObjId)
            {
                case 1:
                    StartCoroutine(PlayClip(Fish, 0));
                    break;
                case 2:
                    StartCoroutine(PlayClip(Kite, 0));
                    break;
                case 3:
                    StartCoroutine(PlayClip(Tray, 0));
                    break;
            }
        }
        else if (ShapeName == "Heart")
        {
            // Heart has ids 1 to 6. Only id 1 and id 4 use a clip no other shape uses.
            switch (ObjId)
            {
                case 1:
                    StartCoroutine(PlayClip(Heart, 0));
                    break;
                case 2:
                    StartCoroutine(PlayClip(Balloon, 0));
                    break;
                case 3:
                    StartCoroutine(PlayClip(Candy, 0));
                    break;
                case 4:
                    StartCoroutine(PlayClip(Gift, 0));
                    break;
                case 5:
                    StartCoroutine(PlayClip(Leaf, 0));
                    break;
                case 6:
                    StartCoroutine(PlayClip(Strawberry, 0));
                    break;
            }
        }
        else if (ShapeName == "Hexagon")
        {
            // Hexagon has only ids 1 to 3.
            switch (ObjId)
            {
                case 1:
                    StartCoroutine(PlayClip(Honeycomb, 0));
                    break;
                case 2:
                    StartCoroutine(PlayClip(Nut, 0));
                    break;
                case 3:
                    StartCoroutine(PlayClip(Snowflake, 0));
                    break;
            }
        }
        else if (ShapeName == "Star")
        {
            // Star id 1 plays Balloon, and the Star clip is id 2. So calling with the default
            // ObjId of 1 does not play the Star clip.
            switch (ObjId)
            {
                case 1:
                    StartCoroutine(PlayClip(Balloon, 0));
                    break;
                case 2:
                    StartCoroutine(PlayClip(Star, 0));
                    break;
                case 3:
                    StartCoroutine(PlayClip(Starfish, 0));
                    break;
            }
        }
        else if (ShapeName == "Arrow")
        {
            // Arrow has a single clip and ignores ObjId, so any id plays it.
            StartCoroutine(PlayClip(Arrow, 0));
        }
    }
    /// <summary>
    /// Does nothing when the global sound setting is off. Coroutines started through StartCoroutine
    /// belong to this component, so disabling its GameObject stops any wait that is still pending.
    /// </summary>
    IEnumerator PlayClip(AudioClip CurrentClip, float Delay = 0)
    {
        if (AudioManager.Instance.isSoundEnabled)
        {
            // This is an exact float comparison, so only a Delay of exactly 0 skips the wait.
            // After a wait the enabled flag is not checked again, so a clip can play after sound
            // was turned off during the wait.
            if (Delay != 0)
            {
                yield return new WaitForSeconds(Delay);
                // PlayOneShot lets overlapping clips mix on the one AudioSource instead of cutting
                // each other off. That matters when several ObjShapeIS calls finish close
                // together.
                GetComponent<AudioSource>().PlayOneShot(CurrentClip);

            }
            else
            {
                GetComponent<AudioSource>().PlayOneShot(CurrentClip);
            }
        }
    }
}

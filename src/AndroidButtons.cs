/*
 * Drives the on-screen touch controls. Update changes the shoot button's icon to match the
 * PowerupManager crate selector, and counts down a timer; when it runs out, both button images
 * fade out. The Jump and Shoot methods are the targets wired to the button events, and they
 * forward straight to the player's controller and attack scripts. The buttons only act once
 * thePlayer and thePlayerAttack are set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class AndroidButtons : MonoBehaviour {
    /// <summary>
    /// Seconds before the buttons start fading. It only counts down while startTime is true.
    /// </summary>
    public float timer;
    public bool startTime;
    public PlayerController thePlayer;
    public PlayerAttack thePlayerAttack;

    public Sprite[] theAttackSprites;
    public Image[] theButtons;
    private PowerupManager thePowerupManager;
    // Use this for initialization
    void Start () {
        thePlayer = FindObjectOfType<PlayerController>();
        thePowerupManager = FindObjectOfType<PowerupManager>();
        startTime = true;


    }
	
	// Update is called once per frame
	void Update ()
    {
        //bullet sprites
        //0 = disj, 1 = split, 2 = automatic
        if(thePowerupManager.crateSelector == 0)
        {
            // Index 1 is the shoot button, whose icon follows the selected crate type.
            theButtons[1].sprite = theAttackSprites[0];
        }
        else if (thePowerupManager.crateSelector == 1)
        {
            theButtons[1].sprite = theAttackSprites[1];
        }
        else if (thePowerupManager.crateSelector == 2)
        {
            theButtons[1].sprite = theAttackSprites[2];
        }
        //android buttons
        if(startTime)
        {
            timer -= Time.deltaTime;
        }
        if (timer <= 0)
        {
            // Clearing startTime stops the countdown, so timer stays at or below zero from here
            // on.
            startTime = false;
            StartCoroutine(FadeTo(0, 5));
        }
	}

    public void JumpButtonDown()
    {
        thePlayer.JumpDown();
    }
    public void JumpButtonStay()
    {
        thePlayer.JumpStay();
    }
    public void JumpButtonUp()
    {
        thePlayer.JumpUp();
    }

    public void Shoot()
    {
        thePlayerAttack.Attack();
    }

    IEnumerator FadeTo(float aValue, float aTime)
    {
        // Each button's starting alpha is read once, so each Lerp runs from that button's own
        // opacity. The RGB is rebuilt as white.
        float alpha = theButtons[0].color.a;
        float alpha2 = theButtons[1].color.a;

        // t rises by deltaTime/aTime each frame, so with aTime 5 the fade lasts about five
        // seconds. At t = 0.5 each alpha sits halfway between its start value and aValue.
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
        {
            Color newColor = new Color(1, 1, 1, Mathf.Lerp(alpha, aValue, t));
            Color newColor2 = new Color(1, 1, 1, Mathf.Lerp(alpha2, aValue, t));
            theButtons[0].color = newColor;
            theButtons[1].color = newColor2;
            yield return null;
        }
    }

}

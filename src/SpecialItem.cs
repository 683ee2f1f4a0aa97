/*
 * An Item with added fields: sprite, time, biomeImpact and a use sound.
 */
using UnityEngine;

public class SpecialItem : Item
{
    public Sprite sprite;
    public float time;
    public float biomeImpact;
    public AudioClip useSound;
}

/*
 * Serializable record of one gun's display stats, price, in-app purchase data and equipped state,
 * edited in the Inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class GunAttributes
{
    public string gunName;
    public Sprite gunSprite;
    public string gunScope;
    public int gunClipSize;
    public int gunAccuracy;
    public int gunPrice;
    public bool isEquiped;
    public float gunInAppPrice;
    public string gunInAppId;

}

/*
 * Plain data pair of an ItemType value and an integer, with no logic.
 */
using UnityEngine;

public class ItemConfig {

    public ItemType mType;
    public int mNum;
}

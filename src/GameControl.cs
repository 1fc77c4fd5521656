/*
 * Holds one static game-mode number that scenes set and read across scene loads.
 */
using UnityEngine;

public class GameControl
{
    public static int Game;
}

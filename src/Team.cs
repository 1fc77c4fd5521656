/*
 * A team holds up to three wrestlers, one per member slot.
 */
using UnityEngine;

public class Team
{
    public Wrestler[] member = new Wrestler[3];
}

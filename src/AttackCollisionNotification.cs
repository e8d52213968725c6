/*
 * Public hook that takes 0.13 energy from Player, then calls PlayerActions.Hited.
 */
using UnityEngine;

public class AttackCollisionNotification : MonoBehaviour
{
    public PlayerActions PlayerActions;
    public Player Player;

    public void Notify()
    {
        Player.ReduceEnergy(0.13f);
        PlayerActions.Hited();
    }
}

/*
 * Stores the controller passed at construction; Update does nothing.
 */
using UnityEngine;

public class BattleState
{
    public BattleState(ArtificialController controller)
    {
        MainController = controller;
    }

    public void Update(float deltaTime)
    { }


    public ArtificialController MainController;
}

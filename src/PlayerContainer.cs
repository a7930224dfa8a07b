/*
 * Concrete container component that adds nothing to AbstractPlayerContainer.
 */
using UnityEngine;


public class PlayerContainer:AbstractPlayerContainer
{

    public PlayerContainer()
    {
    }
}

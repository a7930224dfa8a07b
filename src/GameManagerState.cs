/*
 * Creates a plain GameManagerState, passes the requested type to SetStateTypeName, then attaches
 * the given GameManager before returning it as the abstract state type.
 */
using UnityEngine;

public class GameManagerState : AbstractGameManagerState {


    public GameManagerState() {
    }

    public static AbstractGameManagerState Create(GameManagerStateType type,
                                                  GameManager gameManager) {
        AbstractGameManagerState state = new GameManagerState();
        state.SetStateTypeName(type);
        state.gameManager = gameManager;
        return state;
    }
}

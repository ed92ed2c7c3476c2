/*
 * On click, destroys any selected chain first, waits one frame, then detonates each bomb piece on
 * the board and records the step in the puzzle recorder. Nothing happens when the board has no
 * bomb.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ButtonExplodeBombBlocks : MonoBehaviour
{
    private BombBlock _bombBlock;

    private void OnClick()
    {
        StartCoroutine(ExplodeBombBlocks());
    }


    private IEnumerator ExplodeBombBlocks()
    {
        // The BombBlock component is looked up on the first click and cached in the field.
        if (_bombBlock == null)
            _bombBlock = GameObject.Find("Game Board").GetComponent<BombBlock>();

        //Find all bomb blocks
        List<GamePiece> bombs = RunGameBoardObjects.GamePieces.FindAll(g => g.TheBlock.TheBlockColor == Block.BlockColor.Bomb);
        if (bombs.Count > 0)
        {
            GameObject.Find("Button (Explode)").GetComponent<ButtonExplodeSelectedBlocks>().ExplodeSelectedBlocks();
            //Wait for everything to settle in.
            yield return null;

            foreach (GamePiece p in bombs)
            {
                // The color is checked again because the list was built before the chain explosion
                // ran.
                if (p.TheBlock.TheBlockColor == Block.BlockColor.Bomb)
                {
                    _bombBlock.Run_BombBlock_Explode(p);
                }
            }

            PuzzleRecorder.AddExplodeBombBlocks();
        }
    }
}

using UnityEngine;

/// <summary>
/// Takes the moves of a recorded game from ChessUtils, one at a time, for the board to show.
/// </summary>
public class ChessManager : MonoBehaviour
{
	public string pgn_move;			// "END" when the game is over
	public string pgn_annotation;

	public void OnPgnAnswer (string move, string annotation)
	{
		pgn_move = move;
		pgn_annotation = annotation;
	}
}

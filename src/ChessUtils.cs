using UnityEngine;

/// <summary>
/// Reads recorded games from a notation text asset, then walks one game move by move, filling move1
/// and annotation for ChessManager.
/// </summary>
public class ChessUtils : MonoBehaviour {

	public ChessManager chessManager;
	public TextAsset pgn_data;
	private string pgn_raw;
	private string stringToEdit = "Line1\nLine2";

	private string[] move1 = new string[200];
	private string[] move2 = new string[200];
	private string[] annotation = new string[200];
	private int[] record_start = new int[492];

	void Awake () {
	    pgn_raw = pgn_data.text;
	    // Line breaks are stripped first so every index below counts through one continuous
	    // string, with header and moves run together.
	    pgn_raw = pgn_raw.Replace(System.Environment.NewLine, string.Empty);
	    FindGames();
	}

	//find games descriptions
	void FindGames()
	{
		int id = 0;

		// Ends where the four characters read below still fit in the string.
		for (int i = 0; i < pgn_raw.Length - 3; i++)
		{
			// "]1." is the closing bracket of the last header tag followed directly by the first
			// move number; a "}" right after it is skipped.
			if (pgn_raw.Substring(i, 3) == "]1." && pgn_raw.Substring(i + 3, 1) != "}")
			{
				// Points at the "." after the first "1", so the move text starts one character
				// later.
				record_start[id] = i + 2;
				id++;
				// Stops once 492 game starts are stored; further games in the file cannot be
				// opened.
				if (id == record_start.Length) break;
			}
		}
	}



	public void GetNextMove(int move)
	{
		chessManager.OnPgnAnswer(move1[move], annotation[move]);
	}

	public void GetPgnGame(int game_id)
	{	

		// Ids past the table are ignored; ids beyond the games actually found read a zero start
		// index.
		if (game_id>=record_start.Length) return;

		int currentMove = 0;

		// A move without a comment must not show one left from the game walked before.
		System.Array.Clear(annotation, 0, annotation.Length);

		int start_index=record_start[game_id];

		bool gameOver = false;

		int end_index = 0;
        


		while (!gameOver)
		{
			// One pass writes at most two slots past currentMove; a longer game doubles the slots.
			if (currentMove + 3 > move1.Length)
			{
				System.Array.Resize(ref move1, move1.Length * 2);
				System.Array.Resize(ref annotation, annotation.Length * 2);
			}

			bool movesFound = false;

			int f_comment = -1;

			int l_comment = -1;

			// Starts just after the move-number dot; each space found after it closes one move
			// token.
			int separator_index = start_index + 1;

			int black_end_index = -1;

			//whites
			for (int j=0;j<2;j++)
			{
				bool endGame = false;


				// A single scan over the white move, an optional {comment} and the black move must
				// find its space within 129 characters.
				for (int i = 1; i < 130; i++) //max size of the move with the black move
				{
					if (pgn_raw.Substring(separator_index + i, 1) == " ")
					{

						// A result marker ("0-1", "1-0", "1/2") right after a space ends the game;
						// "END" is stored as the next move.
						string endGameText = pgn_raw.Substring(separator_index + i + 1, 3);

						if (endGameText=="0-1" || endGameText=="1-0" || endGameText=="1/2")
						{
							end_index = separator_index + i + 4;

							endGame =true;

							gameOver=true;

							move1[currentMove+1]="END";
						}


						if (!movesFound) //if white move (index 0) found
						{
							movesFound = true; //at least 1 move found

							move1[currentMove] = pgn_raw.Substring(separator_index, i); //ax{blablabla comment} bx  or ax bx

						
							int check_index = separator_index + i + 1; //if comment exists ax{  [check_index] bx


							if (pgn_raw.Substring(check_index, 1) == "{")
							{
								f_comment = check_index;

								for (int k = 1; k < 999; k++)
								{

									if (pgn_raw.Substring(f_comment + k, 1) == "}")
									{
										l_comment = f_comment + k + 1;
										break;
									}
								}

								// Stores the comment text without its braces: start after "{",
								// length excludes both braces.
								annotation[currentMove]=pgn_raw.Substring(f_comment+1, l_comment-f_comment-2);
							}

							if (f_comment != -1)
							{
								// Jumps past the white move and its whole comment so the next
								// space found belongs to the black move.
								separator_index = separator_index + 1 + (l_comment - f_comment + i); //ax{comment}


								endGameText = pgn_raw.Substring(separator_index + 1, 3); //check if end game comes after whites move

								if (endGameText=="0-1" || endGameText=="1-0" || endGameText=="1/2")
								{
									move1[currentMove+1]="END";

									end_index = separator_index + 4;

									endGame = true;

									gameOver = true;
									break;
								}
							}
							else
							{
								separator_index = separator_index + i;
							}

						} else //black move found
						{
						
							black_end_index= separator_index+i;

							// The leading space is dropped from the black move.
							move1[currentMove] = pgn_raw.Substring(separator_index + 1, i - 1);//remove space from the begining
						}

						currentMove++;
						break;
					}//EO '_'
				}

				if (endGame) break;
			}


			if (!gameOver)
			{
				f_comment = -1;

				l_comment = -1;

				// A comment may also follow the black move; it is attached to the black move's slot.
				if (pgn_raw.Substring(black_end_index+1, 1) == "{")
				{
					f_comment = black_end_index+1;
					for (int k = 1; k < 999; k++)
					{

						if (pgn_raw.Substring(black_end_index + 1 + k, 1) == "}")
						{
							l_comment = black_end_index + 1 + k + 1;
							break;
						}
					}

					annotation[currentMove-1]=pgn_raw.Substring(f_comment+1, l_comment-f_comment-2);
				}



				if (f_comment != -1)
				{
					black_end_index = l_comment+1;
				}



				// The next move number's "." must appear within 10 characters, or a result marker
				// ends the game here.
				for (int i = 0; i < 10; i++)
				{
					if (pgn_raw.Substring(black_end_index + i, 1) == ".")
					{
						start_index = black_end_index + i;
						break;
					}
					else
					{
						string endGameText = pgn_raw.Substring(black_end_index + i, 3);
						if (endGameText=="0-1" || endGameText=="1-0" || endGameText=="1/2")
						{
							move1[currentMove]="END";

							end_index = black_end_index + i + 3;
							gameOver = true;
							break;
						}
					}
				}
			}
		}



		//create stringToEdit from found game
		stringToEdit
		= pgn_raw.Substring(record_start[game_id] - 1, end_index - (record_start[game_id] - 1));

	}//EF GetPgnGame


}

/*
 * Computes world positions for the 64 board squares and two 18-slot side areas from marker
 * transforms and one square spacing, and draws them as editor gizmos when debug is set. Squares
 * run eight per row from the A1 marker; side slots run six per row in three rows, mirrored by side
 * and by SessionManager.GetSide.
 */
using UnityEngine;

public class BoardPrefab : MonoBehaviour {
	
	public bool debug;
	
	public Transform marker_sq_master_A1;
	public Transform marker_sq_side_A1;
	
	public float marker_sq_offset;
	
	public GameObject[] board_side;
	
	public void OnDrawGizmos()
	{
		if(!debug)
			return;
		
		Vector3[] pos = GetSqCoord();
		
		// Cubes are flat and 90% of the spacing wide so neighbouring squares stay visually apart.
		for(int i = 0; i < 64; i++)
		{
			Gizmos.DrawCube(pos[i],new Vector3(1f,0.1f,1f) * marker_sq_offset * 0.9f);
		}
		
		pos = GetSqCoordSide(1);		
		
		for(int i = 0; i < 18; i++)
		{
			// Side slots shade from red at index 0 toward yellow at 17, which shows their fill
			// order.
			Gizmos.color = Color.Lerp(Color.red,Color.yellow,i/18f);
			Gizmos.DrawCube(pos[i],new Vector3(1f,0.1f,1f) * marker_sq_offset * 0.9f);
		}
		
		pos = GetSqCoordSide(-1);		
		
		for(int i = 0; i < 18; i++)
		{
			Gizmos.color = Color.Lerp(Color.red,Color.yellow,i/18f);
			Gizmos.DrawCube(pos[i],new Vector3(1f,0.1f,1f) * marker_sq_offset * 0.9f);
		}
		
	}
	
	public Vector3[] GetSqCoord()
	{
		Vector3[] pos = new Vector3[64];
		Vector2[] pos2 = new Vector2[64];
		
		int row = 0;
		int col = 0;
		
		// Index i maps to row i/8 and column i%8; i=9 gives row 1, column 1, one spacing from A1
		// in both x and z, at a fixed height of 0.01.
		for(int i = 0; i < 64; i++)
		{
			if(col == 8)
			{
				col = 0;
				row++;		
			}
			
			pos2[i] = new Vector2(marker_sq_master_A1.position.x + col*marker_sq_offset,marker_sq_master_A1.position.z + row*marker_sq_offset);
			pos[i] = new Vector3(pos2[i].x,0.01f,pos2[i].y);
			col++;
		}
		
		return pos;
	}
	
	public Vector3[] GetSqCoordSide(int side)
	{
		Vector3[] pos = new Vector3[18];
		Vector2[] pos2 = new Vector2[18];
		
		int row = 0;
		int col = 0;
		
		Vector3 start = marker_sq_side_A1.position;
		// Side slots start two spacings along x from the side marker.
		start.x+=marker_sq_offset * 2;
		for(int i = 0; i < 18; i++)
		{
			if(col == 6)
			{
				row++;
				col = 0;		
			}
			
			// Side 1 steps rows toward negative x and side -1 mirrors x; when GetSide is not 1, z
			// is negated so columns grow toward negative z. For example, i=7 gives row 1, column
			// 1.
			if(side == 1){
				if (SessionManager.GetSide() != 1)
				{
					pos2[i] = new Vector2(start.x - row*marker_sq_offset,-marker_sq_side_A1.position.z - col*marker_sq_offset);
				}
				else
				{
					pos2[i] = new Vector2(start.x - row*marker_sq_offset,marker_sq_side_A1.position.z + col*marker_sq_offset);
				}
			}
			else
			{
				if (SessionManager.GetSide() != 1)
				{
					pos2[i] = new Vector2(-start.x + row*marker_sq_offset,-marker_sq_side_A1.position.z - col*marker_sq_offset);
				}
				else
				{
					pos2[i] = new Vector2(-start.x + row*marker_sq_offset,marker_sq_side_A1.position.z + col*marker_sq_offset);
				}
			}
			
			pos[i] = new Vector3(pos2[i].x,marker_sq_side_A1.position.y + 0.01f,pos2[i].y);
			
			
			col++;
		}
		
		return pos;
	}
	
}

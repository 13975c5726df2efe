/*
 * Turns the mouse position into a camera velocity for edge scrolling. A band of percent of the
 * screen's size along each edge counts as the edge, and offscreen decides whether positions beyond
 * the window still count. moveCameraStatic adds one direction per edge, built with
 * Math.crossProduct from a given plane normal and the camera's view direction. moveCameraDynamic
 * instead scales the front and right directions by the mouse's pixel offset from the screen
 * center, so the result grows with distance from the center.
 */
using System;
using UnityEngine;
using System.Collections;

public class CameraMove
{
	public static Vector3 moveCameraStatic(Camera cam, Vector3 normal, int percent, bool offscreen)
	{
		Vector3 velocity = new Vector3();
		Vector3 mousePos = Input.mousePosition;
		int height = Screen.height;
		int width = Screen.width;
		// Right and left are exclusive, as are top and bottom, but one of each can add, so a
		// corner gives a diagonal.
		if (mouseRight(width, mousePos.x, percent, offscreen))
		{
			// Without offscreen, the other coordinate must also lie inside the window.
			if (offscreen || !mouseOutsideScreen(mousePos, width, height))
			{
				velocity += worldCoordinatesRight(height, width, cam, normal);
			}
		}
		else if (mouseLeft(width, mousePos.x, percent, offscreen))
		{
			if (offscreen || !mouseOutsideScreen(mousePos, width, height))
			{
				velocity += worldCoordinatesLeft(height, width, cam, normal);
			}
		}
		
		if (mouseOnTop(height, mousePos.y, percent, offscreen))
		{
			if (offscreen || !mouseOutsideScreen(mousePos, width, height))
			{
				velocity += worldCoordinatesFront(height, width, cam, normal);
			}
		}
		else if (mouseOnButtom(height, mousePos.y, percent, offscreen))
		{
			if (offscreen || !mouseOutsideScreen(mousePos, width, height))
			{
				velocity += worldCoordinatesBack(height, width, cam, normal);
			}
		}
		return velocity;
	}

	public static Vector3 moveCameraDynamic(Camera cam, Vector3 normal, int percent, bool offscreen)
	{
		Vector3 mousePos = Input.mousePosition;
		int height = Screen.height;
		int width = Screen.width;
		Vector3[] cameraVelocity = relativeWorldCoordinates(height, width, cam, normal);
		// With offscreen set, any edge returns at once, so the checks below only decide the result
		// when offscreen is false.
		if (offscreen && mouseOnEdge(height, width, mousePos, percent, offscreen))
		{
			return cameraVelocity[0] + cameraVelocity[1];
		}

		if (mouseRight(width, mousePos.x, percent, offscreen))
		{
			if (offscreen || !mouseOutsideScreen(mousePos, width, height))
			{
				return cameraVelocity[0] + cameraVelocity[1];
			}
		}
		else if (mouseLeft(width, mousePos.x, percent, offscreen))
		{
			if (offscreen || !mouseOutsideScreen(mousePos, width, height))
			{
				return cameraVelocity[0] + cameraVelocity[1];
			}
		}
		
		if (mouseOnTop(height, mousePos.y, percent, offscreen))
		{
			if (offscreen || !mouseOutsideScreen(mousePos, width, height))
			{
				return cameraVelocity[0] + cameraVelocity[1];
			}
		}
		else if (mouseOnButtom(height, mousePos.y, percent, offscreen))
		{
			if (offscreen || !mouseOutsideScreen(mousePos, width, height))
			{
				return cameraVelocity[0] + cameraVelocity[1];
			}
		}
		return Vector3.zero;
	}

	public static Vector3 worldCoordinatesRight(int height, int width, Camera cam, Vector3 normal)
	{
		// The points at depths 3 and 0 through the screen center differ by a vector along the
		// camera's view.
		Vector3 viewDirection =	cam.ScreenToWorldPoint(new Vector3(width / 2, height / 2, 3)) - 
									cam.ScreenToWorldPoint(new Vector3(width / 2, height / 2, 0));
		return Math.crossProduct(normal, viewDirection);
	}

	public static Vector3 worldCoordinatesLeft(int height, int width, Camera cam, Vector3 normal)
	{
		Vector3 viewDirection =	cam.ScreenToWorldPoint(new Vector3(width / 2, height / 2, 3)) - 
									cam.ScreenToWorldPoint(new Vector3(width / 2, height / 2, 0));
		// Uses the same two vectors as worldCoordinatesRight, in the other order.
		return Math.crossProduct(viewDirection, normal);
	}

	public static Vector3 worldCoordinatesFront(int height, int width, Camera cam, Vector3 normal)
	{
		Vector3 viewDirection =	cam.ScreenToWorldPoint(new Vector3(width / 2, height / 2, 3)) - 
									cam.ScreenToWorldPoint(new Vector3(width / 2, height / 2, 0));
		// Takes a first product of the normal and the view direction, then a second product of
		// that result with the normal; worldCoordinatesBack swaps the second pair.
		Vector3 horizontal = Math.crossProduct(normal, viewDirection);
		return Math.crossProduct(horizontal, normal);
	}

	public static Vector3 worldCoordinatesBack(int height, int width, Camera cam, Vector3 normal)
	{
		Vector3 viewDirection =	cam.ScreenToWorldPoint(new Vector3(width / 2, height / 2, 3)) - 
									cam.ScreenToWorldPoint(new Vector3(width / 2, height / 2, 0));
		Vector3 horizontal = Math.crossProduct(normal, viewDirection);
		return Math.crossProduct(normal, horizontal);
	}

	public static void debugLineScreenSpace(int height, int width, Vector3 mousePosition, Camera cam)
	{
		if (mouseOnEdge(height, width, mousePosition, 10, true))
		{
			Vector3 point1 = cam.ScreenToWorldPoint(new Vector3(width / 2, height / 2, 3));
			Vector3 point2 = cam.ScreenToWorldPoint(new Vector3(mousePosition.x, mousePosition.y, 3));
			Debug.DrawLine(point1, point2, Color.red);
		}
	}

	public static Vector2 centerToMouseVector()
	{
		// Pixel offset from the screen center: on an 800x600 screen, a mouse at (700, 100) gives
		// (300, -200).
		return (Vector2)Input.mousePosition - new Vector2(Screen.width / 2, Screen.height / 2);
	}


	public static Vector3[] relativeWorldCoordinates(int height, int width, Camera cam, Vector3 normal)
	{
		Vector3 front = worldCoordinatesFront(height, width, cam, normal);
		Vector3 right = worldCoordinatesRight(height, width, cam, normal);
		Vector2 mouseVector = centerToMouseVector();
		// Index 0 is front scaled by the vertical offset and index 1 is right scaled by the
		// horizontal offset; callers add the two.
		return new Vector3[2] { front * mouseVector.y, right * mouseVector.x };
	}

	public static bool mouseOnEdge(int height, int width, Vector3 mousePosition, int percent, bool offscreen)
	{
		return mouseLeft(width, mousePosition.x, percent, offscreen) ||
				mouseRight(width, mousePosition.x, percent, offscreen) ||
				mouseOnButtom(height, mousePosition.y, percent, offscreen) ||
				mouseOnTop(height, mousePosition.y, percent, offscreen);
	}

	public static bool mouseOnTop(int height, float mousePosition, int percent, bool offscreen)
	{
		if (offscreen)
		{
			// The band uses integer arithmetic: height 600 and percent 10 give 60 pixels, so y
			// above 540 counts, while 1050 * 3 / 100 gives 31 with the remainder dropped.
			return height - mousePosition < height * (percent) / (100);
		}
		// With offscreen set, a position above the window gives a negative gap, so it always
		// counts.
		return height - mousePosition < height * (percent) / (100) && mousePosition <= height;
	}
	public static bool mouseOnButtom(int height, float mousePosition, int percent, bool offscreen)
	{
		if (offscreen)
		{
			return mousePosition < height * (percent) / (100);
		}
		// Bottom and left are measured from 0; with offscreen set, negative positions also count.
		return mousePosition < height * (percent) / (100) && mousePosition >= 0;
	}

	public static bool mouseLeft(int width, float mousePosition, int percent, bool offscreen)
	{
		if (offscreen)
		{
			return mousePosition < width * (percent) / (100);
		}
		return mousePosition < width * (percent) / (100) && mousePosition >= 0;
	}

	public static bool mouseRight(int width, float mousePosition, int percent, bool offscreen)
	{
		if (offscreen)
		{
			return width - mousePosition < width * (percent) / (100);
		}
		return width - mousePosition < width * (percent) / (100) && mousePosition <= width;
	}

	public static bool mouseOutsideScreen(Vector3 mousePosition, int width, int height)
	{
		// Positions exactly on the width or height are still inside.
		return mousePosition.x < 0 || mousePosition.x > width || mousePosition.y < 0 || mousePosition.y > height;
	}


	/// <summary>
	/// Calculates the sum of all positions in the list
	/// </summary>
	/// <param name="list">The list of positions</param>
	/// <returns>The summed position</returns>
	public static Vector3 calculatePosition(ArrayList list)
	{
		// An empty list gives Vector3.zero; each element must be a boxed Vector3 for the foreach
		// cast to succeed.
		Vector3 result = Vector3.zero;
		foreach (Vector3 pos in list)
		{
			result += pos;
		}
		return result;
	}
}

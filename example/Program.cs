/*
 * Builds the scene, then prints each standard-input command's output until input ends.
 */
using System;

public static class Program
{
	public static void Main()
	{
		Host.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.Write(Host.Command(line));
		}
	}
}

using System;
using System.Reflection;

/// <summary>
/// Loads the scene, sends Start, then reads one object name a line as a click on it, printing the
/// screen after the start and after each click; it ends at the end of input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene.Load();
        Scene.Start();
        Console.WriteLine(Scene.Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Scene.Click(line.Trim());
            }
            catch (TargetInvocationException e)
            {
                // As in Unity, a script's exception goes to the console and the game goes on.
                Console.Error.WriteLine(e.InnerException);
            }
            Console.WriteLine(Scene.Screen());
        }
    }
}

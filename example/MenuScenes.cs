using UnityEngine;
using UnityEngine.UI;

// The scenes "main menu" and "levels", built in code as their Unity scenes hold them.
static class MenuScenes
{
    public static void MainMenu() { }
    public static void Levels() { }
}

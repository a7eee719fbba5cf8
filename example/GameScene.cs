using UnityEngine;
using UnityEngine.UI;

// The scene "game" (also game9x16, game1x2, ...), built in code as its Unity scene holds it.
static class GameScene
{
    public static void Build() { }
}

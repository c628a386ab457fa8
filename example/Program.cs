using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The Unity player's part: loads MainMenu, runs a frame of 1/60 s after each command read from
/// standard input, and prints the screen as text. It reads the game only through the engine.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Screen.SetResolution(1080, 1920, true);
        Scenes.Register();
        SceneManager.LoadScene(eSceneName.MainMenu.ToString());
        Engine.RunFrame();
        Engine.RunFrame();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            switch (words[0])
            {
                case "press":
                    Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == words[1] && b.interactable);
                    if (button == null)
                    {
                        Console.WriteLine("no button " + words[1] + " to press");
                    }
                    button?.OnPointerClick(new PointerEventData());
                    break;
                case "down":
                    PointerInput.Down(ScreenPoint(words));
                    break;
                case "move":
                    PointerInput.Move(ScreenPoint(words));
                    break;
                case "up":
                    PointerInput.Up();
                    break;
                case "wait":
                    Engine.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "show":
                    Show();
                    break;
                case "quit":
                    return;
                default:
                    Console.WriteLine("commands: press NAME, down X Y, move X Y, up, wait SECONDS, show, quit");
                    break;
            }
            Engine.RunFrame();
        }
    }

    /// <summary>
    /// The screen point over world point X, Y.
    /// </summary>
    static Vector2 ScreenPoint(string[] words)
    {
        Camera camera = UnityEngine.Object.FindObjectsOfType<Camera>().FirstOrDefault();
        Vector3 world = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0f);
        return camera == null ? new Vector2(0f, 0f) : camera.WorldToScreenPoint(world);
    }

    /// <summary>
    /// The camera's view, two characters a world square, far sprites first; then texts, images and
    /// buttons.
    /// </summary>
    static void Show()
    {
        Camera camera = UnityEngine.Object.FindObjectsOfType<Camera>().FirstOrDefault();
        if (camera != null)
        {
            Vector3 center = camera.transform.position;
            int left = (int)Math.Ceiling(center.x - camera.orthographicSize * camera.aspect), right = (int)Math.Floor(center.x + camera.orthographicSize * camera.aspect);
            int bottom = (int)Math.Ceiling(center.y - camera.orthographicSize), top = (int)Math.Floor(center.y + camera.orthographicSize);
            string[,] screen = new string[right - left, top - bottom];
            foreach (SpriteRenderer sprite in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>()
                .Where(s => s.enabled && s.sprite != null && s.color.a > 0f).OrderByDescending(s => s.transform.position.z))
            {
                Bounds bounds = sprite.bounds;
                bool small = bounds.size.x < 1.01f && bounds.size.y < 1.01f;
                for (int x = (int)Math.Floor(bounds.center.x - (small ? 0f : bounds.size.x / 2f - 0.01f)); x <= Math.Floor(bounds.center.x + (small ? 0f : bounds.size.x / 2f - 0.01f)); x++)
                {
                    for (int y = (int)Math.Floor(bounds.center.y - (small ? 0f : bounds.size.y / 2f - 0.01f)); y <= Math.Floor(bounds.center.y + (small ? 0f : bounds.size.y / 2f - 0.01f)); y++)
                    {
                        if (x >= left && x < right && y >= bottom && y < top)
                        {
                            screen[x - left, y - bottom] = Glyph(sprite);
                        }
                    }
                }
            }
            StringBuilder text = new StringBuilder("    ");
            for (int x = left; x < right; x++)
            {
                text.Append(x.ToString().PadLeft(2));
            }
            for (int y = top - 1; y >= bottom; y--)
            {
                text.Append("\n" + y.ToString().PadLeft(3) + " ");
                for (int x = left; x < right; x++)
                {
                    text.Append(screen[x - left, y - bottom] ?? "  ");
                }
            }
            Console.WriteLine(text);
        }
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled))
        {
            Console.WriteLine(text.name + ": " + text.text + (text.color.a < 1f ? " (dimmed)" : ""));
        }
        foreach (Image image in UnityEngine.Object.FindObjectsOfType<Image>().Where(i => i.enabled && i.sprite != null))
        {
            Console.WriteLine(image.name + ": " + image.sprite.name);
        }
        Console.WriteLine("buttons: " + string.Join(" ", UnityEngine.Object.FindObjectsOfType<Button>().Select(b => b.interactable ? b.name : "(" + b.name + ")")));
    }

    /// <summary>
    /// Pieces as colour (1-5, R rainbow, B bomb) and direction (^ > v <, or u r d l when faded),
    /// cells '. ' and trail '::', a blast '**', anything else the first letters of its sprite.
    /// </summary>
    static string Glyph(SpriteRenderer sprite)
    {
        string name = sprite.sprite.name.Substring(sprite.sprite.name.LastIndexOf('/') + 1);
        string[] parts = name.Split('_');
        bool faded = sprite.color.a < 1f;
        if (sprite.sprite.name.Contains("GameFieldArrow/") || name.StartsWith("BoosterBomb_"))
        {
            string color = parts[0] == "Rainbow" ? "R" : parts[0] == "BoosterBomb" ? "B" : parts[0].Substring(parts[0].Length - 1);
            int direction = Array.IndexOf(Enum.GetNames(typeof(GameFieldObjectDirectionOfMoving)), parts[2]);
            return color + (faded ? "urdl" : "^>v<")[direction];
        }
        if (name.StartsWith("GameFieldGridCell_"))
        {
            return parts[2] == "Trail" ? "::" : ". ";
        }
        if (name.Contains("BlowUp"))
        {
            return "**";
        }
        return faded ? name.Substring(0, 2).ToLowerInvariant() : name.Substring(0, 2);
    }
}

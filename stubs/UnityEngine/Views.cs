// Part of the engine stand-in: the views of the prefabs and levels the repository lacks. A blank
// placeholder hands out what the code looks up by name, but a screen that counts a node's children
// (childCount, GetChild(i), a grid's items) would get none; Data/Resources/Views.txt names, for such
// a prefab or level, the children of its nodes that the code counts (the format is at the top of that
// file), and a placeholder made for that prefab or level gets them, as blank placeholders (real
// children, kept by Instantiate as it copies the hierarchy, each at a place of its own), a node's layer
// where the code checks it (@LAYER), and a component its art holds where the code looks up an abstract
// kind of it (+TYPE, a tween).
// A node's Animation gets the blank clips that its view names, where the code counts them (~CLIP).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    internal static class Views
    {
        static Dictionary<string, List<string[]>> s_views;

        // Adds to a placeholder made for the prefab at path (or the level of that name) the children its view names.
        internal static void Place(GameObject prefab, string path)
        {
            s_views ??= Read();
            if (!s_views.TryGetValue(path, out List<string[]> lines)) return;
            foreach (string[] line in lines)
                foreach (string node in Expand(line[1]))
                {
                    Transform parent = node == "." ? prefab.transform : Child(prefab.transform, node);
                    string[] children = line.Skip(2).SelectMany(Expand).ToArray();
                    for (int k = 0; k < children.Length; k++)
                    {
                        if (children[k].StartsWith("~")) parent.gameObject.GetComponent<Animation>().AddClip(new AnimationClip { name = children[k].Substring(1) }, children[k].Substring(1));
                        else if (children[k].StartsWith("@")) parent.gameObject.layer = LayerMask.NameToLayer(children[k].Substring(1));
                        else if (children[k].StartsWith("+")) parent.gameObject.AddComponent(System.AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(children[k].Substring(1))).First(t => t != null));
                        else Child(parent, children[k]).localPosition = Apart(k, children.Length);
                    }
                }
        }

        static Dictionary<string, List<string[]>> Read()
        {
            var views = new Dictionary<string, List<string[]>>();
            string file = Path.Combine(Application.dataPath, "Resources", "Views.txt");
            if (!File.Exists(file)) return views;
            foreach (string text in File.ReadLines(file))
            {
                string[] line = text.Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries);
                if (line.Length < 3 || line[0].StartsWith("#")) continue;
                if (!views.TryGetValue(line[0], out List<string[]> lines)) views[line[0]] = lines = new List<string[]>();
                lines.Add(line);
            }
            return views;
        }

        // NAME{A..B} stands for NAMEA .. NAMEB (each range in turn).
        static IEnumerable<string> Expand(string token)
        {
            Match m = Regex.Match(token, @"\{(\d+)\.\.(\d+)\}");
            if (!m.Success) return new[] { token };
            int from = int.Parse(m.Groups[1].Value), to = int.Parse(m.Groups[2].Value);
            return Enumerable.Range(from, to - from + 1)
                .SelectMany(i => Expand(token.Substring(0, m.Index) + i + token.Substring(m.Index + m.Length)));
        }

        // A line's children stand apart, each at a place of its own (their art's places are not here): in a
        // row across, Spacing in front of their node (where a camera on the node looks), Spacing apart in
        // their order and centred on it, so a touch, and the player's figure walking there, reaches the one
        // named (a family chest's box is 6 wide, BoxItem.cs:31; the family level's statue, alone in its
        // line, stands between the middle two of its chests).
        const float Spacing = 10f;

        static Vector3 Apart(int k, int n)
        {
            return new Vector3((k - (n - 1) / 2f) * Spacing, 0f, Spacing);
        }

        // The node at that path under parent, each missing part made a blank placeholder child.
        static Transform Child(Transform parent, string path)
        {
            foreach (string name in path.Split('/'))
            {
                Transform next = parent.m_children.FirstOrDefault(c => c.name == name);
                if (next == null)
                {
                    var go = new GameObject(name, false) { m_placeholder = true, layer = parent.gameObject.layer };
                    next = go.transform;
                    next.SetParentQuiet(parent);
                }
                parent = next;
            }
            return parent;
        }
    }
}

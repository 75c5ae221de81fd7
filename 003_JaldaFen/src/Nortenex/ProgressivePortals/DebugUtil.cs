/*
 * Provides logging helpers for inspecting recipes, string collections and piece tables through
 * Unity's Debug.Log. Each method formats its input into text and logs it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
namespace Nortenex.ProgressivePortals
{
    public class DebugUtil
    {
        public static void PrintRecipe(Recipe recipe)
        {
            // Produces a line like "Name (ItemA x10; ItemB x2; )", keeping a trailing separator
            // after the last resource.
            var line = recipe.name + " (";
            foreach (Piece.Requirement r in recipe.m_resources)
            {
                line += r.m_resItem.name + " x" + r.m_amount + "; ";
            }

            Debug.Log(line + ")");
        }

        public static void PrintRecipes(IEnumerable<Recipe> recipes)
        {
            foreach (var recipe in recipes)
            {
                PrintRecipe(recipe);
            }
        }

        private static void PrintDictionary(string heading, Dictionary<string, string> dictionary)
        {
            // Dictionary entries render as "{ key=value; }", and PrintString prefixes the heading,
            // giving "heading: { key=value; }".
            string s = "{ ";
            foreach (KeyValuePair<string, string> entry in dictionary)
            {
                s += entry.Key + "=" + entry.Value + "; ";
            }
            s += "}";

            PrintString(heading, s);
        }
        private static void PrintArray(string heading, string[] array)
        {
            string s = "{ ";
            foreach(string entry in array)
            {
                s += entry + "; ";
            }
            s += "}";

            PrintString(heading, s);
        }

        private static void PrintString(string heading, string s)
        {
            Debug.Log(heading + ": " + s);
        }

        public static void GetPieceTable()
        {
            // FindObjectsOfTypeAll also returns inactive objects and loaded assets, so pieces from
            // every loaded PieceTable are listed. A piece held by two tables appears twice.
            var names =
                Resources.FindObjectsOfTypeAll<PieceTable>()
                        .SelectMany(pieceTable => pieceTable.m_pieces)
                        .Select(piece => piece.name);

            foreach (var name in names)
            {
                Debug.Log(name);
            }
        }
    }
}

/*
 * Maps a mob's class string, plus its name for the Void class, to an animation name; an unknown
 * class returns an empty string.
 */
namespace MasterConstList
{
	public class AnimationNaming
	{
		public static string GetAnimationName(string Class, string Name)
		{
			switch(Class)
			{
				case   "Goblin": return "Goblin";
				case      "Dorc": return "Dorc";
				case   "Turtoom": return "Turtoom";
				// Void is the only class whose result depends on Name: "Void Minion" gets its own
				// animation, and any other Void mob gets "Void".
				case      "Void": if (Name == "Void Minion") return "VoidMinion"; else return "Void";
				case    "Flying": return "Bat";		
				case       "Rat": return "Rat";
				case    "Slemor": return "Speedy";
				case     "Beast": return "Gargauntupine";
					
				case "Goblin Boss": return "GoblinTutor";
				case   "Void Minion Boss": return "MasterVoidMinion";
				case "D'orc Boss": return "SuperDorc";
				case "Rat Boss": return "Rat";
				default: return string.Empty;
			}
		}
	}
}

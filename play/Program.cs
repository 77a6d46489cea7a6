// The host: it does Unity's part. It builds the four scenes as the editor's scenes would, loads "Menu",
// then plays the typed commands at 30 frames a second until the input ends or the game quits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

Host.Start();
string line;
while (!Application.hasQuit && (line = Console.ReadLine()) != null)
{
	try
	{
		Host.Command(line);
	}
	catch (Exception e)
	{
		Console.WriteLine("cannot " + line + ": " + e.Message);
	}
}

public static class Host
{
	public const float frame = 1 / 30f;
	static readonly int[] killTargets = { 2, 3, 4, 7, 7, 8, 10, 15 };
	static readonly HashSet<DieScript> blasted = new HashSet<DieScript>();

	/// <summary>Registers the scenes, loads "Menu" and runs its first frame.</summary>
	public static void Start()
	{
		Engine.scenes["Menu"] = () =>
		{
			Fill(new GameObject("menu").AddComponent<menu>()).gameObject.AddComponent<AudioSource>();
			GameObject music = new GameObject("music");
			music.AddComponent<AudioSource>();
			music.AddComponent<sound>();
		};
		Engine.scenes["Sniper"] = () => Mission().AddComponent<level1_ins>().enemies = Groups();
		Engine.scenes["Sniper 2"] = () => Mission().AddComponent<level2_ins>().enemies = Groups();
		Engine.scenes["gameover"] = () => Fill(new GameObject("GameoverPanel").AddComponent<GameoverPanel>());
		Application.LoadLevel("Menu");
		Engine.Frame(0);
		Engine.Frame(frame);
	}

	public static void Command(string line)
	{
		string[] word = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (word.FirstOrDefault())
		{
		case null:
			return;
		case "tap":
			MonoBehaviour script = All<MonoBehaviour>().FirstOrDefault(s => s.GetType().GetMethod(word[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null);
			if (script == null)
			{
				Console.WriteLine("nothing in " + Application.loadedLevelName + " answers " + word[1]);
				return;
			}
			UIButton.current = new GameObject(word.Length > 2 ? word[2] : word[1]).AddComponent<UIButton>();
			script.gameObject.SendMessage(word[1]);
			Object.Destroy(UIButton.current.gameObject);
			break;
		case "wait":
			for (int i = (int)Math.Round(float.Parse(word[1], CultureInfo.InvariantCulture) / frame); i > 1; i--)
				Engine.Frame(frame);
			break;
		case "key":
			Input.held.Add((KeyCode)Enum.Parse(typeof(KeyCode), word[1]));
			break;
		case "alert":
			enemyController.attack = true;
			break;
		case "blast":
			All<DieScript>().First(barrel => blasted.Add(barrel)).gameObject.SendMessage("Die");
			break;
		case "show":
			Show();
			return;
		default:
			Console.WriteLine("unknown command: " + line);
			return;
		}
		Engine.Frame(frame);
		Input.held.Clear();
	}

	static void Show()
	{
		Console.WriteLine("scene: " + Application.loadedLevelName);
		Console.WriteLine("active: " + string.Join(", ", All<GameObject>().Select(go => go.name)));
		foreach (UILabel label in All<UILabel>())
			Console.WriteLine("label " + label.name + ": " + label.text);
		foreach (UISprite sprite in All<UISprite>())
			Console.WriteLine("sprite " + sprite.name + ": " + sprite.width);
		Console.WriteLine("muted: " + string.Join(", ", All<AudioSource>().Where(source => source.mute).Select(source => source.name)));
		Console.WriteLine("prefs: " + string.Join(", ", PlayerPrefs.values.Select(pref => pref.Key + "=" + pref.Value)));
	}

	/// <summary>The active objects, or components, of the type in the scene.</summary>
	public static T[] All<T>()
	{
		return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
	}

	/// <summary>The objects both campaign scenes hold; returns the one the campaign's spawner goes on.</summary>
	static GameObject Mission()
	{
		Fill(new GameObject("gplay").AddComponent<gplay>());
		new GameObject("Player").AddComponent<Collider>().radius = 1;
		new GameObject("DestoryThisGO").AddComponent<DestoryThisGO>();
		return new GameObject("spawner");
	}

	/// <summary>
	/// An inactive template for a mission, with as many enemies as its kill target in a ring round the player.
	/// Each enemy has two cover points beside it and a barrel behind it whose trigger covers all three.
	/// </summary>
	static GameObject[] Groups()
	{
		return killTargets.Select((count, n) =>
		{
			GameObject group = new GameObject("mission " + (n + 1));
			group.SetActive(false);
			for (int i = 0; i < count; i++)
			{
				double angle = 2 * Math.PI * i / count;
				Vector3 outward = new Vector3((float)Math.Sin(angle), 0, (float)Math.Cos(angle));
				Vector3 side = new Vector3(outward.z, 0, -outward.x);
				GameObject enemy = Child("enemy " + (i + 1), group, outward * 20);
				enemy.AddComponent<NavMeshAgent>();
				enemy.AddComponent<Animation>();
				enemy.AddComponent<AudioSource>();
				enemy.AddComponent<Collider>();
				enemy.AddComponent<DamageManager>();
				enemyController controller = enemy.AddComponent<enemyController>();
				controller.agentDesitnationTarget = new[] { Child("cover", group, outward * 20 + side * 1.5f), Child("cover", group, outward * 20 - side * 1.5f) };
				Fill(controller);
				GameObject barrel = Child("barrel " + (i + 1), group, outward * 21);
				Collider trigger = barrel.AddComponent<Collider>();
				trigger.radius = 3;
				trigger.isTrigger = true;
				barrel.AddComponent<DieScript>();
				Fill(barrel.AddComponent<oil_explosion>());
			}
			return group;
		}).ToArray();
	}

	static GameObject Child(string name, GameObject parent, Vector3 position)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.position = position;
		return child;
	}

	/// <summary>Fills a script's empty Inspector fields with placeholders named after the field; objects start hidden.</summary>
	static T Fill<T>(T script) where T : MonoBehaviour
	{
		foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(field => field.GetValue(script) == null))
		{
			if (field.FieldType == typeof(GameObject))
				field.SetValue(script, Hidden(field.Name));
			else if (field.FieldType == typeof(GameObject[]))
				field.SetValue(script, Enumerable.Range(0, 8).Select(i => Hidden(field.Name + " " + i)).ToArray());
			else if (field.FieldType == typeof(UILabel))
				field.SetValue(script, new GameObject(field.Name).AddComponent<UILabel>());
			else if (field.FieldType == typeof(UISprite))
				field.SetValue(script, new GameObject(field.Name).AddComponent<UISprite>());
			else if (field.FieldType == typeof(AudioClip))
				field.SetValue(script, new AudioClip { name = field.Name });
		}
		return script;
	}

	static GameObject Hidden(string name)
	{
		GameObject placeholder = new GameObject(name);
		placeholder.SetActive(false);
		return placeholder;
	}
}

using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// StaticData and the loaded scene are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the start as a person types into it, each test from a fresh run.
/// </summary>
public abstract class Play
{
    protected Play()
    {
        foreach (FieldInfo field in typeof(StaticData).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        {
            field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
        }
    }

    // Starts the program on the scene with the typed lines as its input; returns what it printed.
    protected static string Start(string scene, params string[] lines)
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Console.SetIn(new StringReader(string.Join("\n", lines)));
        Program.Main(new[] { scene });
        return output.ToString();
    }

    // Types more lines into the loaded scene; returns what they printed.
    protected static string Type(params string[] lines)
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        foreach (string line in lines.SelectMany(text => text.Split('\n')))
        {
            Program.Command(line);
        }
        return output.ToString();
    }

    // The keypad lines that send a code to a target.
    protected static string Code(int code, string target)
    {
        return "Keypad ResetCodeText\n" + string.Concat(code.ToString().Select(digit => "Keypad AddNumber " + digit + "\n")) + "Keypad SendNumber " + target;
    }

    protected static string Times(int count, string line)
    {
        return string.Join("\n", Enumerable.Repeat(line, count));
    }

    protected static T Find<T>(string name)
    {
        return Engine.Objects.Find(gameObject => gameObject.name == name).GetComponent<T>();
    }
}

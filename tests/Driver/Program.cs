using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Driver
{
    /// <summary>
    /// Driver.exe &lt;program.exe&gt; &lt;form type | main:args&gt; step...: shows the form of the program (or runs its Main with
    /// the arguments) and plays the steps, one per
    /// timer tick, on the topmost open form (a modal dialog while one is open):
    ///   wait path value   waits until path reads value      print path   writes path's value on stdout
    ///   set path value    sets path to value                click name   invokes the form's handler name(sender, e)
    ///   close             closes the topmost form                exit         ends the program
    /// A path is fields and properties from the form, such as tb_data.Text or fbDialog.SelectedPath; an enumeration value is set by name.
    /// </summary>
    static class Program
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        static Queue<string[]> steps = new Queue<string[]>();
        static DateTime waitingSince = DateTime.MaxValue;

        [STAThread]
        static int Main(string[] args)
        {
            Assembly program = Assembly.LoadFrom(args[0]);
            for (int i = 2; i < args.Length; i++) steps.Enqueue(args[i].Split(new[] { ' ' }, 3));
            var timer = new Timer { Interval = 100 };
            timer.Tick += delegate { Step(); };
            timer.Start();
            if (args[1].StartsWith("main:"))
                program.EntryPoint.Invoke(null, new object[] { args[1].Substring(5).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries) });
            else
                Application.Run((Form)Activator.CreateInstance(program.GetType(args[1], true), true));
            return steps.Count == 0 ? 0 : 1;
        }

        static Form Top()
        {
            return Application.OpenForms[Application.OpenForms.Count - 1];
        }

        static void Step()
        {
            if (steps.Count == 0) return;
            string[] step = steps.Peek();
            Form form = Top();
            if (step[0] == "wait")
            {
                if (Convert.ToString(Get(form, step[1])) != step[2])
                {
                    if (waitingSince == DateTime.MaxValue) waitingSince = DateTime.Now;
                    if ((DateTime.Now - waitingSince).TotalSeconds > 120) { Console.WriteLine("timeout " + string.Join(" ", step)); Environment.Exit(2); }
                    return;
                }
                waitingSince = DateTime.MaxValue;
            }
            // Set and click run after this tick, so a step that opens a modal window leaves the steps going on inside it.
            steps.Dequeue();
            switch (step[0])
            {
                case "print":
                    Console.WriteLine(step[1] + "=" + Get(form, step[1]));
                    break;
                case "set":
                    form.BeginInvoke(new MethodInvoker(delegate { Set(form, step[1], step[2]); }));
                    break;
                case "click":
                    MethodInfo handler = form.GetType().GetMethod(step[1], Any);
                    form.BeginInvoke(new MethodInvoker(delegate { handler.Invoke(form, new object[] { form, EventArgs.Empty }); }));
                    break;
                case "close":
                    form.Close();
                    break;
                case "exit":
                    Environment.Exit(0);
                    break;
            }
        }

        static object Get(object target, string path)
        {
            foreach (string name in path.Split('.')) target = Member(target, name, null, false);
            return target;
        }

        static void Set(object target, string path, string value)
        {
            int dot = path.LastIndexOf('.');
            if (dot > 0) target = Get(target, path.Substring(0, dot));
            Member(target, path.Substring(dot + 1), value, true);
        }

        static object Member(object target, string name, string value, bool set)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Any);
                if (field != null)
                {
                    if (!set) return field.GetValue(target);
                    field.SetValue(target, ConvertTo(value, field.FieldType));
                    return null;
                }
                PropertyInfo property = type.GetProperty(name, Any | BindingFlags.DeclaredOnly);
                if (property != null)
                {
                    if (!set) return property.GetValue(target, null);
                    property.SetValue(target, ConvertTo(value, property.PropertyType), null);
                    return null;
                }
            }
            throw new MissingMemberException(target.GetType().Name, name);
        }

        static object ConvertTo(string value, Type type)
        {
            return type.IsEnum ? Enum.Parse(type, value) : System.Convert.ChangeType(value, type);
        }
    }
}

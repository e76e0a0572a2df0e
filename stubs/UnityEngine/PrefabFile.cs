// Stand-in for the Unity engine's prefab assets: reads the project's plain prefab files
// (src/Resources/<path>.prefab) into a tree of GameObjects that is an asset, not in the scene.
// One object a line, two spaces of indent a level, the first line the root; lines starting with '#' are
// comments; '!' before a name: inactive. After " : " the components, separated by " , ", each a type
// name (resolved by simple name across the loaded assemblies) followed by field=value pairs: the field
// (private ones too, searched up the base classes) or else a settable property of that name; the value
// is an enum member, a number, true/false, "a string" (with \" \n \\ escapes) or @path/from/root for a
// reference to that object or its component of the field's type (@ or @. is the root). References
// are set once the whole tree exists.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    internal static class PrefabFile
    {
        private sealed class Reference
        {
            public Component Target;
            public MemberInfo Member;
            public Type MemberType;
            public string Path;
            public int Line;
        }

        private static readonly Dictionary<string, List<Type>> sComponentTypes = new Dictionary<string, List<Type>>();
        private static int sAssemblyCount;

        internal static GameObject Read(string text, string source)
        {
            GameObject root = null;
            var last = new List<GameObject>();
            var references = new List<Reference>();
            string[] lines = text.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                int lineNumber = i + 1;
                string line = lines[i].TrimEnd('\r', ' ', '\t');
                string trimmed = line.TrimStart(' ', '\t');
                if (trimmed.Length == 0 || trimmed.StartsWith("#")) continue;
                int indent = line.Length - line.TrimStart(' ').Length;
                if (line[indent] == '\t') throw Error(source, lineNumber, "indent with two spaces a level, not tabs");
                if (indent % 2 != 0) throw Error(source, lineNumber, "indent with two spaces a level");
                int level = indent / 2;
                if (root == null && level != 0) throw Error(source, lineNumber, "the first object (the root) must not be indented");
                if (root != null && level == 0) throw Error(source, lineNumber, "a prefab has one root: indent this object under it");
                if (level > last.Count) throw Error(source, lineNumber, "indented more than one level below the object above");

                string rest = line.Substring(indent);
                bool active = true;
                if (rest.StartsWith("!"))
                {
                    active = false;
                    rest = rest.Substring(1);
                }
                string components = null;
                int separator = rest.IndexOf(" : ", StringComparison.Ordinal);
                if (separator >= 0)
                {
                    components = rest.Substring(separator + 3);
                    rest = rest.Substring(0, separator);
                }
                else if (rest.EndsWith(" :"))
                {
                    rest = rest.Substring(0, rest.Length - 2);
                }
                string name = rest.Trim();
                if (name.Length == 0) throw Error(source, lineNumber, "an object needs a name");

                var go = new GameObject(name, false);
                go.mActiveSelf = active;
                if (root == null) root = go;
                else go.transform.SetParent(last[level - 1].transform, false);
                last.RemoveRange(level, last.Count - level);
                last.Add(go);
                if (components != null) ReadComponents(go, components, source, lineNumber, references);
            }
            if (root == null) throw Error(source, 0, "no objects in the prefab");
            foreach (Reference r in references)
            {
                SetMember(r.Target, r.Member, Resolve(root, r, source), source, r.Line);
            }
            return root;
        }

        private static void ReadComponents(GameObject go, string s, string source, int line, List<Reference> references)
        {
            var listed = new List<Component>();
            int p = 0;
            while (true)
            {
                SkipSpaces(s, ref p);
                if (p >= s.Length) throw Error(source, line, "a component's type name is missing");
                int start = p;
                while (p < s.Length && s[p] != ' ' && s[p] != ',') p++;
                Component c = Attach(go, FindType(s.Substring(start, p - start), source, line), listed);
                while (true)
                {
                    SkipSpaces(s, ref p);
                    if (p >= s.Length) return;
                    if (s[p] == ',')
                    {
                        p++;
                        break;
                    }
                    start = p;
                    while (p < s.Length && (char.IsLetterOrDigit(s[p]) || s[p] == '_')) p++;
                    if (p == start || p >= s.Length || s[p] != '=')
                    {
                        throw Error(source, line, "expected field=value at \"" + s.Substring(start) + "\"");
                    }
                    string field = s.Substring(start, p - start);
                    p++;
                    MemberInfo member = FindMember(c.GetType(), field, out Type memberType);
                    if (member == null)
                    {
                        throw Error(source, line, c.GetType().Name + " has no field or settable property named " + field);
                    }
                    if (p < s.Length && s[p] == '@')
                    {
                        references.Add(new Reference { Target = c, Member = member, MemberType = memberType, Path = ReadReference(s, ref p), Line = line });
                    }
                    else if (p < s.Length && s[p] == '"')
                    {
                        string value = ReadQuoted(s, ref p, source, line);
                        SetMember(c, member, Convert(value, true, memberType, source, line), source, line);
                    }
                    else
                    {
                        start = p;
                        while (p < s.Length && s[p] != ' ' && s[p] != ',') p++;
                        if (p == start) throw Error(source, line, "the value of " + field + " is missing");
                        SetMember(c, member, Convert(s.Substring(start, p - start), false, memberType, source, line), source, line);
                    }
                }
            }
        }

        // A component listed for an object; one that is already there without being listed (the Transform,
        // or one added for another's RequireComponent) is used rather than added twice.
        private static Component Attach(GameObject go, Type type, List<Component> listed)
        {
            foreach (Component existing in go.Components)
            {
                if (existing.GetType() == type && !listed.Contains(existing))
                {
                    listed.Add(existing);
                    return existing;
                }
            }
            Component c = go.AttachNew(type);
            listed.Add(c);
            return c;
        }

        private static void SkipSpaces(string s, ref int p)
        {
            while (p < s.Length && (s[p] == ' ' || s[p] == '\t')) p++;
        }

        // @path runs to the next component (",") or the next field=value pair: names may hold spaces.
        private static string ReadReference(string s, ref int p)
        {
            int start = ++p;
            while (p < s.Length && s[p] != ',' && !(s[p] == ' ' && StartsPair(s, p + 1))) p++;
            return s.Substring(start, p - start).Trim();
        }

        private static bool StartsPair(string s, int p)
        {
            SkipSpaces(s, ref p);
            int start = p;
            while (p < s.Length && (char.IsLetterOrDigit(s[p]) || s[p] == '_')) p++;
            return p > start && p < s.Length && s[p] == '=';
        }

        private static string ReadQuoted(string s, ref int p, string source, int line)
        {
            var sb = new StringBuilder();
            p++;
            while (p < s.Length && s[p] != '"')
            {
                if (s[p] == '\\' && p + 1 < s.Length)
                {
                    char next = s[p + 1];
                    if (next == 'n') sb.Append('\n');
                    else if (next == '"' || next == '\\') sb.Append(next);
                    else sb.Append('\\').Append(next);
                    p += 2;
                }
                else
                {
                    sb.Append(s[p++]);
                }
            }
            if (p >= s.Length) throw Error(source, line, "a string is not closed with \"");
            p++;
            return sb.ToString();
        }

        private static MemberInfo FindMember(Type type, string name, out Type memberType)
        {
            foreach (FieldInfo f in Object.AllFields(type))
            {
                if (f.Name == name)
                {
                    memberType = f.FieldType;
                    return f;
                }
            }
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (PropertyInfo prop in t.GetProperties(flags))
                {
                    if (prop.Name == name && prop.GetIndexParameters().Length == 0 && prop.GetSetMethod(true) != null)
                    {
                        memberType = prop.PropertyType;
                        return prop;
                    }
                }
            }
            memberType = null;
            return null;
        }

        private static void SetMember(Component target, MemberInfo member, object value, string source, int line)
        {
            try
            {
                if (member is FieldInfo f) f.SetValue(target, value);
                else ((PropertyInfo)member).SetValue(target, value);
            }
            catch (TargetInvocationException e)
            {
                throw Error(source, line, "setting " + target.GetType().Name + "." + member.Name + " failed: " + (e.InnerException ?? e).Message);
            }
        }

        private static object Convert(string text, bool quoted, Type type, string source, int line)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target == typeof(string) || target == typeof(object)) return text;
            try
            {
                if (target == typeof(bool))
                {
                    if (text == "true") return true;
                    if (text == "false") return false;
                }
                else if (target.IsEnum)
                {
                    string member = text.StartsWith(target.Name + ".") ? text.Substring(target.Name.Length + 1) : text;
                    return Enum.Parse(target, member);
                }
                else if (target.IsPrimitive || target == typeof(decimal))
                {
                    return System.Convert.ChangeType(text, target, CultureInfo.InvariantCulture);
                }
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
            {
            }
            throw Error(source, line, "can't set a " + type.Name + " from " + (quoted ? "\"" + text + "\"" : text));
        }

        private static object Resolve(GameObject root, Reference r, string source)
        {
            GameObject go = root;
            if (r.Path.Length > 0 && r.Path != ".")
            {
                Transform found = root.transform.Find(r.Path);
                if (found == null && r.Path.StartsWith(root.name + "/"))
                {
                    found = root.transform.Find(r.Path.Substring(root.name.Length + 1));
                }
                if (found == null) throw Error(source, r.Line, "no object at @" + r.Path);
                go = found.gameObject;
            }
            Type type = r.MemberType;
            if (type.IsAssignableFrom(typeof(GameObject))) return go;
            if (typeof(Component).IsAssignableFrom(type) || type.IsInterface)
            {
                Component c = go.GetComponent(type);
                if (c == null) throw Error(source, r.Line, "@" + r.Path + " has no " + type.Name);
                return c;
            }
            throw Error(source, r.Line, "a " + type.Name + " can't hold a reference to an object");
        }

        // A component type by its simple name (or full name) among the loaded assemblies.
        private static Type FindType(string name, string source, int line)
        {
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            if (assemblies.Length != sAssemblyCount) Index(assemblies);
            if (!sComponentTypes.TryGetValue(name, out List<Type> found))
            {
                throw Error(source, line, "no component type named " + name);
            }
            if (found.Count == 1) return found[0];
            List<Type> global = found.FindAll(t => t.Namespace == null);
            if (global.Count == 1) return global[0];
            var names = new List<string>();
            foreach (Type t in found) names.Add(t.FullName);
            throw Error(source, line, "more than one component type named " + name + ": " + string.Join(", ", names));
        }

        private static void Index(Assembly[] assemblies)
        {
            sComponentTypes.Clear();
            sAssemblyCount = assemblies.Length;
            foreach (Assembly assembly in assemblies)
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                catch (Exception)
                {
                    continue;
                }
                foreach (Type t in types)
                {
                    if (t == null || t.IsAbstract || t.IsGenericTypeDefinition || !typeof(Component).IsAssignableFrom(t)) continue;
                    Add(t.Name, t);
                    if (t.FullName != t.Name) Add(t.FullName, t);
                }
            }
        }

        private static void Add(string name, Type t)
        {
            if (!sComponentTypes.TryGetValue(name, out List<Type> list))
            {
                list = new List<Type>();
                sComponentTypes[name] = list;
            }
            if (!list.Contains(t)) list.Add(t);
        }

        private static FormatException Error(string source, int line, string message)
        {
            return new FormatException(source + (line > 0 ? ":" + line : "") + ": " + message);
        }
    }
}

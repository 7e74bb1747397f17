/*
 * Keeps a named list of collider configurations, plus a static registry that maps each name to one
 * layout. New creates a layout under the first unused name of the form body_N and registers it.
 * Rename, Remove, Find, BodyLayouts and Reset all work on that shared registry. Write outputs a
 * layout as a brace-delimited text block, with its colliders one indent level deeper.
 */
using System.Collections.Generic;
using System.IO;

public class PhysicsBodyLayout
{

    string m_name = null;
    List<PhysicsBodyColliderConfiguration> m_colliders = new List<PhysicsBodyColliderConfiguration>();
    /// <summary>
    /// The registry is static, so it is shared across all callers with names as unique keys; Remove
    /// and Reset only drop entries and leave the layout objects untouched.
    /// </summary>
    static Dictionary<string, PhysicsBodyLayout> m_allPhysicsBodyLayouts = new Dictionary<string, PhysicsBodyLayout>();

    public string Name { get { return m_name; } }
    public List<PhysicsBodyColliderConfiguration> Colliders { get { return m_colliders; } }

    //================================
    static PhysicsBodyLayout CreateInternal(string _name)
    {
        // A duplicate name throws; New avoids this by checking each name first.
        if (m_allPhysicsBodyLayouts.ContainsKey(_name))
        {
            throw new System.Exception("Already exists a PhysicsBodyLayout: " + _name);
        }

        PhysicsBodyLayout physicsBody = new PhysicsBodyLayout();
        physicsBody.m_name = _name;
        m_allPhysicsBodyLayouts[_name] = physicsBody;
        return physicsBody;
    }

    //================================
    public static PhysicsBodyLayout New()
    {
        // Tries body_0, body_1 and so on in order and takes the first free name. If body_0 and
        // body_2 exist and body_1 was removed, the new layout is named body_1.
        int index = 0;
        while (true)
        {
            string name = string.Format("body_{0}", index);
            if (!m_allPhysicsBodyLayouts.ContainsKey(name))
            {
                return CreateInternal(name);
            }
            ++index;
        }
    }

    //================================
    public bool Rename(string newName)
    {
        // If newName is taken, even by this layout itself, nothing changes and the method returns
        // false.
        if (!m_allPhysicsBodyLayouts.ContainsKey(newName))
        {
            // The old key is removed first, so it no longer points at this layout under its former
            // name.
            m_allPhysicsBodyLayouts.Remove(m_name);
            m_allPhysicsBodyLayouts[newName] = this;
            m_name = newName;
            return true;
        }
        else
        {
            return false;
        }

    }

    //================================
    public static bool Remove(string _name)
    {
        return m_allPhysicsBodyLayouts.Remove(_name);
    }

    //================================
    public static PhysicsBodyLayout Find(string _name)
    {
        PhysicsBodyLayout layout = null;
        // On a miss TryGetValue leaves layout null, so an unknown name returns null instead of
        // throwing.
        m_allPhysicsBodyLayouts.TryGetValue(_name, out layout);
        return layout;
    }

    //================================
    public static PhysicsBodyLayout[] BodyLayouts
    {
        get
        {
            // Returns a fresh array, so changing the array doesn't change the registry, though the
            // layouts in it are shared.
            PhysicsBodyLayout[] layouts = new PhysicsBodyLayout[m_allPhysicsBodyLayouts.Count];
            m_allPhysicsBodyLayouts.Values.CopyTo(layouts, 0);
            return layouts;
        }
    }

    //================================
    public static void Reset()
    {
        m_allPhysicsBodyLayouts.Clear();
    }

    //================================
    public void Write(TextWriter _stream, int _indentLevel)
    {
        string _indent = IndentTabs(_indentLevel);
        // At level 1 with name body_0, this writes a tab followed by "name body_0{", then each
        // collider at level 2, then a tab and "}".
        _stream.WriteLine(_indent + "name " + m_name + "{");
        for (int i = 0; i < m_colliders.Count; ++i)
        {
            PhysicsBodyColliderConfiguration collider = m_colliders[i];
            collider.Write(_stream, _indentLevel + 1);
        }
        _stream.WriteLine(_indent + "}");
    }

    //================================
    static string IndentTabs(int _level)
    {
        string indent = string.Empty;
        // The pre-decrement yields exactly _level tabs, so 2 gives two tabs, and zero or a
        // negative level gives an empty string.
        while (--_level >= 0)
        {
            indent += '\t';
        }
        return indent;
    }



}

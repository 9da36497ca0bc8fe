using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MCXShape;
using NUnit.Framework;

/// <summary>
/// Editing in the main window: each test drives frmOne's handlers or cell edits on a small
/// project made in code, then checks the window and the saved .mcxs.
/// </summary>
[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
public class EditingTests
{
    frmOne f;

    [SetUp]
    public void Open()
    {
        Program.RunningAsDeveloper = true;
        f = new frmOne();
        f.Show();
        Application.DoEvents();
    }

    [TearDown]
    public void Close()
    {
        f.Dispose();
    }

    static object Get(object o, string name)
    {
        Type t = o.GetType();
        FieldInfo fi = null;
        while (t != null && (fi = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)) == null) t = t.BaseType;
        return fi.GetValue(o);
    }

    static object Call(object o, string name, params object[] args)
    {
        Type t = o.GetType();
        MethodInfo mi = null;
        while (t != null && (mi = t.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)) == null) t = t.BaseType;
        return mi.Invoke(o, args);
    }

    /// <summary>
    /// Runs a handler; every modal dialog it opens is handed to answer (which closes it) from a
    /// timer.
    /// </summary>
    void Click(string handler, Action<Form> answer = null)
    {
        Timer t = new Timer() { Interval = 200 };
        t.Tick += delegate
        {
            foreach (Form d in Application.OpenForms)
                if (d != f && d.Visible && d.Modal)
                {
                    if (answer != null) answer(d); else d.DialogResult = DialogResult.Cancel;
                    break;
                }
        };
        t.Start();
        try { Call(f, handler, null, EventArgs.Empty); }
        finally { t.Stop(); t.Dispose(); }
        Application.DoEvents();
    }

    TreeView Tree { get { return (TreeView)Get(Get(f, "tvMenuTree"), "lstMenuTree"); } }

    static void Dump(TreeNodeCollection nodes, string indent = "")
    {
        foreach (TreeNode n in nodes) { Console.WriteLine(indent + n.Text + " [" + n.Name + "]"); Dump(n.Nodes, indent + "  "); }
    }

    static void SetText(Form d, string field, string text)
    {
        ((Control)Get(d, field)).Text = text;
    }

    static void Press(Form d, string button)
    {
        ((Button)Get(d, button)).PerformClick();
    }

    string Save()
    {
        string file = Path.Combine(Path.GetTempPath(), "editing_" + TestContext.CurrentContext.Test.Name + ".mcxs");
        f.SaveProjectFile(file);
        return File.ReadAllText(file);
    }

    [Test, Timeout(60000)]
    public void MenuTree()
    {
        TreeView tv = Tree;
        tv.SelectedNode = tv.Nodes[0];
        Click("mnuCreateNewMenu_Click");
        Dump(tv.Nodes);
        tv.SelectedNode = tv.Nodes[0].Nodes[0];
        Click("mnuCreateNewParameter_Click", d => { Console.WriteLine(d.GetType().Name); SetText(d, "txtVariableName", "pTest"); SetText(d, "txtMax", "10"); SetText(d, "txtDefault", "5"); Press(d, "bntOk"); });
        Dump(tv.Nodes);
        DataGridView g = (DataGridView)Get(f, "dataGridViewParam");
        foreach (DataGridViewRow r in g.Rows) Console.WriteLine(r.Tag + " " + r.Cells[0].Value + " " + r.Cells[1].Value);
        Console.WriteLine(Save());
    }

    [Test, Timeout(60000)]
    public void Smoke()
    {
        string file = Path.Combine(Path.GetTempPath(), "ed_smoke.mcxs");
        f.SaveProjectFile(file);
        Assert.IsTrue(File.Exists(file));
    }
}

// Stand-in for the host program's object model of a library container: block libraries, user blocks, their
// pins, variables and inner blocks, program and table definitions and attribute lists, each with its locator.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;
using QuataTro.Automation;

namespace QuataTro.Host
{
	/// <summary>
	/// A named object of the model; its locator is its parent's with its own name added.
	/// </summary>
	public abstract class ModelNode : ILocatable
	{
		protected string m_Name = "";
		internal ModelNode m_Parent;

		public virtual string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		[Browsable(false)]
		public virtual Locator Location
		{
			get { return new Locator(m_Parent != null ? m_Parent.Location : null, Name); }
		}

		[Browsable(false)]
		public virtual IEnumerable Children
		{
			get { return new object[0]; }
		}

		/// <summary>
		/// The user block that is or holds this object, or null.
		/// </summary>
		internal UserBlock OwnerBlock
		{
			get
			{
				ModelNode node = this;
				while (node != null && !(node is UserBlock))
					node = node.m_Parent;
				return (UserBlock)node;
			}
		}

		[Browsable(false)]
		public LibraryContainer Container
		{
			get
			{
				ModelNode node = this;
				while (node.m_Parent != null)
					node = node.m_Parent;
				return node as LibraryContainer;
			}
		}

		public override string ToString()
		{
			return Name;
		}

		internal static string Attr(XmlElement e, string name, string fallback)
		{
			return e.HasAttribute(name) ? e.GetAttribute(name) : fallback;
		}

		internal static T EnumAttr<T>(XmlElement e, string name, T fallback)
		{
			return e.HasAttribute(name) ? (T)Enum.Parse(typeof(T), e.GetAttribute(name)) : fallback;
		}
	}

	/// <summary>
	/// The symbols of a block (pins and variables), in order; GlobalList holds those of global scope.
	/// </summary>
	public class SymbolList : ISymbolList, IBrowseListName, IEnumerable
	{
		private ArrayList m_Items = new ArrayList();
		private ModelNode m_Owner;
		private string m_Name;

		public SymbolList(ModelNode owner)
		{
			m_Owner = owner;
		}

		public ArrayList Items
		{
			get { return m_Items; }
		}

		public string Name
		{
			get { return m_Name != null ? m_Name : m_Owner.Name; }
			set { m_Name = value; }
		}

		public ISymbolList GlobalList
		{
			get
			{
				SymbolList list = new SymbolList(m_Owner);
				foreach (object item in m_Items)
				{
					IVariable variable = item as IVariable;
					if (variable != null && variable.Scope == Scope.Global)
						list.m_Items.Add(item);
				}
				return list;
			}
		}

		public void Add(ModelNode symbol)
		{
			symbol.m_Parent = m_Owner;
			m_Items.Add(symbol);
		}

		public IEnumerator GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}

		public override string ToString()
		{
			return Name;
		}
	}

	/// <summary>
	/// A variable of a block: a pin, or a variable of a user block. Global ones are the block's
	/// controller variables, their own local variable.
	/// </summary>
	public abstract class Variable : ModelNode, IControllerVariable, IModifiable
	{
		private string m_DataType = "BOOL";
		private string m_Value = "";
		private string m_Description = "";
		private string m_Connection = "";
		private string m_GlobalNamePrefix = "";
		private string m_EnumerationValues = "";
		private Scope m_Scope = Scope.Local;
		private VarDefUsage m_Usage = VarDefUsage.Input;

		public string DataType { get { return m_DataType; } set { m_DataType = value; } }
		public string Value { get { return m_Value; } set { m_Value = value; } }
		public string Description { get { return m_Description; } set { m_Description = value; } }
		public string Connection { get { return m_Connection; } set { m_Connection = value ?? ""; } }
		public string GlobalNamePrefix { get { return m_GlobalNamePrefix; } set { m_GlobalNamePrefix = value; } }
		public string EnumerationValues { get { return m_EnumerationValues; } set { m_EnumerationValues = value; } }
		public Scope Scope { get { return m_Scope; } set { m_Scope = value; } }
		public VarDefUsage VarDefUsage { get { return m_Usage; } set { m_Usage = value; } }

		public string FullName
		{
			get { return m_Parent != null ? m_Parent.Location.ToString().Substring(m_Parent.Location[0].Length + 1) + "." + Name : Name; }
		}

		public ConnectionType2 ConnectionType2
		{
			get { return m_Connection.Length == 0 ? ConnectionType2.None : ConnectionType2.Direct; }
		}

		/// <summary>
		/// The variable at the end of the connection chain, or this one when it is not connected.
		/// </summary>
		[Browsable(false)]
		public IVariable RootVariable
		{
			get
			{
				IVariable root = this;
				for (int i = 0; i < 32 && root.Connection.Length > 0; i++)
				{
					Variable next = ((Variable)root).ResolveConnection();
					if (next == null)
						break;
					root = next;
				}
				return root;
			}
		}

		[Browsable(false)]
		public object LocalVariable
		{
			get { return this; }
		}

		/// <summary>
		/// The variable that Connection names: a symbol of the enclosing user block, else a global
		/// variable of any user block.
		/// </summary>
		public Variable ResolveConnection()
		{
			if (m_Connection.Length == 0)
				return null;
			UserBlock block = OwnerBlock;
			if (block != null)
			{
				foreach (object symbol in block.SymbolList)
					if (symbol != this && String.Compare(((ModelNode)symbol).Name, m_Connection, true) == 0)
						return (Variable)symbol;
			}
			LibraryContainer container = Container;
			if (container != null)
			{
				foreach (UserBlock userBlock in container.AllUserBlocks())
					foreach (Variable global in userBlock.SymbolList.GlobalList)
						if (global != this && String.Compare(global.Name, m_Connection, true) == 0)
							return global;
			}
			return null;
		}

		/// <summary>
		/// Read-only: a property without a setter, and each property inside a user block whose password was not
		/// entered (authorizeModify: ask for it now).
		/// </summary>
		public PropertyModifiableInfo GetPropertyModifiableInfo(string propName, bool authorizeModify)
		{
			PropertyDescriptor property = TypeDescriptor.GetProperties(this)[propName];
			UserBlock block = OwnerBlock;
			bool readOnly = property == null || property.IsReadOnly || block != null && !block.Protection.CanAccess(AccessRight.Read, authorizeModify);
			return new PropertyModifiableInfo(propName, readOnly ? Modifiable.ReadOnly : Modifiable.Modifiable);
		}

		internal void Read(XmlElement e)
		{
			m_Name = e.GetAttribute("Name");
			m_DataType = Attr(e, "DataType", m_DataType);
			m_Value = Attr(e, "Value", "");
			m_Description = Attr(e, "Description", "");
			m_Connection = Attr(e, "Connection", "");
			m_GlobalNamePrefix = Attr(e, "GlobalNamePrefix", "");
			m_EnumerationValues = Attr(e, "EnumerationValues", "");
			m_Scope = EnumAttr(e, "Scope", Scope.Local);
			m_Usage = EnumAttr(e, "Usage", VarDefUsage.Input);
		}

		internal virtual XmlElement Write(XmlDocument doc, string tag)
		{
			XmlElement e = doc.CreateElement(tag);
			e.SetAttribute("Name", m_Name);
			e.SetAttribute("Usage", m_Usage.ToString());
			e.SetAttribute("Scope", m_Scope.ToString());
			e.SetAttribute("DataType", m_DataType);
			string[] optional = { "Value", m_Value, "Description", m_Description, "Connection", m_Connection,
				"GlobalNamePrefix", m_GlobalNamePrefix, "EnumerationValues", m_EnumerationValues };
			for (int i = 0; i < optional.Length; i += 2)
				if (optional[i + 1].Length > 0)
					e.SetAttribute(optional[i], optional[i + 1]);
			return e;
		}
	}

	public class PinVariable : Variable, IPinVariable
	{
		private PinVisibility m_Visibility = PinVisibility.Visible;

		public PinVisibility Visibility { get { return m_Visibility; } set { m_Visibility = value; } }

		[Browsable(false)]
		public IBlock Block
		{
			get { return m_Parent as IBlock; }
		}

		internal static PinVariable Load(XmlElement e)
		{
			PinVariable pin = new PinVariable();
			pin.Read(e);
			pin.m_Visibility = EnumAttr(e, "Visibility", PinVisibility.Visible);
			return pin;
		}

		internal override XmlElement Write(XmlDocument doc, string tag)
		{
			XmlElement e = base.Write(doc, tag);
			if (m_Visibility != PinVisibility.Visible)
				e.SetAttribute("Visibility", m_Visibility.ToString());
			return e;
		}
	}

	public class ProgramVariable : Variable, IProgramVariable
	{
		internal static ProgramVariable Load(XmlElement e)
		{
			ProgramVariable variable = new ProgramVariable();
			variable.Read(e);
			return variable;
		}
	}

	public class BlockOwnerList : IBlockOwnerList
	{
		private ModelNode m_Owner;

		public BlockOwnerList(ModelNode owner)
		{
			m_Owner = owner;
		}

		public object Parent
		{
			get { return m_Owner.m_Parent; }
		}
	}

	/// <summary>
	/// A block placed inside a user block: an instance of a block type of a function library.
	/// </summary>
	public class InnerBlock : ModelNode, IBlock
	{
		private string m_BlockType = "";
		private SymbolList m_Symbols;

		public InnerBlock()
		{
			m_Symbols = new SymbolList(this);
		}

		public string BlockType { get { return m_BlockType; } set { m_BlockType = value; } }

		[Browsable(false)]
		public ISymbolList SymbolList { get { return m_Symbols; } }

		[Browsable(false)]
		public IBlockOwnerList OwnerList { get { return new BlockOwnerList(this); } }

		public override IEnumerable Children { get { return m_Symbols.Items; } }

		internal static InnerBlock Load(XmlElement e)
		{
			InnerBlock block = new InnerBlock();
			block.m_Name = e.GetAttribute("Name");
			block.m_BlockType = e.GetAttribute("Type");
			foreach (XmlElement pin in e.SelectNodes("Pin"))
				block.m_Symbols.Add(PinVariable.Load(pin));
			return block;
		}

		internal XmlElement Write(XmlDocument doc)
		{
			XmlElement e = doc.CreateElement("Block");
			e.SetAttribute("Name", m_Name);
			e.SetAttribute("Type", m_BlockType);
			foreach (Variable pin in m_Symbols)
				e.AppendChild(pin.Write(doc, "Pin"));
			return e;
		}
	}

	public class UserAttribute : ModelNode, IAttribute
	{
		private string m_Value = "";
		private string m_Description = "";

		public string Value { get { return m_Value; } set { m_Value = value; } }
		public string Description { get { return m_Description; } set { m_Description = value; } }
	}

	public class UserAttributeList : ModelNode, IUserAttributeList
	{
		private ArrayList m_Attributes = new ArrayList();

		public UserAttributeList()
		{
			m_Name = "Attributes";
		}

		public IEnumerable Symbols { get { return m_Attributes; } }
		public override IEnumerable Children { get { return m_Attributes; } }

		public object AddSymbol()
		{
			UserAttribute attribute = new UserAttribute();
			attribute.m_Parent = this;
			attribute.Name = UserBlock.UniqueName("Attribute", m_Attributes);
			return attribute;
		}

		public void AddSymbol(object symbol)
		{
			((ModelNode)symbol).m_Parent = this;
			m_Attributes.Add(symbol);
		}

		public void RemoveSymbol(object symbol)
		{
			m_Attributes.Remove(symbol);
		}
	}

	/// <summary>
	/// A user block definition of a user block library: its pins and variables, inner blocks and attributes.
	/// </summary>
	public class UserBlock : ModelNode, IUserBlockDef
	{
		private string m_Description = "";
		private SymbolList m_Symbols;
		private ArrayList m_Blocks = new ArrayList();
		private UserAttributeList m_Attributes;
		internal string m_Password = "";

		public UserBlock()
		{
			m_Symbols = new SymbolList(this);
		}

		[ReadOnly(true)]
		public override string Name { get { return m_Name; } set { m_Name = value; } }

		public string Description { get { return m_Description; } set { m_Description = value; } }

		/// <summary>
		/// The password that protects the block, empty for none; a change is told through the root protection.
		/// </summary>
		[PasswordPropertyText(true)]
		public string Password
		{
			get { return m_Password; }
			set
			{
				m_Password = value ?? "";
				((RootProtection)Container.Protection).OnPasswordChanged(this);
			}
		}

		[Browsable(false)]
		public string BlockType { get { return m_Name; } }

		[Browsable(false)]
		public ISymbolList SymbolList { get { return m_Symbols; } }

		[Browsable(false)]
		public IBlockOwnerList OwnerList { get { return new BlockOwnerList(this); } }

		[Browsable(false)]
		public IEnumerable Blocks { get { return m_Blocks; } }

		[Browsable(false)]
		public UserAttributeList Attributes { get { return m_Attributes; } }

		[Browsable(false)]
		public string ParentName { get { return m_Parent != null ? m_Parent.Name : ""; } }

		[Browsable(false)]
		public IEnumerable Pins
		{
			get
			{
				ArrayList pins = new ArrayList();
				foreach (object symbol in m_Symbols)
					if (symbol is PinVariable)
						pins.Add(symbol);
				return pins;
			}
		}

		[Browsable(false)]
		public IProtection Protection
		{
			get { return new BlockProtection(this); }
		}

		[Browsable(false)]
		public bool HasPassword
		{
			get { return m_Password.Length > 0; }
		}

		public override IEnumerable Children
		{
			get
			{
				ArrayList children = new ArrayList(m_Symbols.Items);
				children.AddRange(m_Blocks);
				if (m_Attributes != null)
					children.Add(m_Attributes);
				return children;
			}
		}

		public bool IsEmbedded() { return false; }
		public bool IsUnlinked() { return false; }

		internal static string UniqueName(string stem, IEnumerable existing)
		{
			for (int i = 1; ; i++)
			{
				string name = stem + i;
				bool used = false;
				foreach (ModelNode node in existing)
					used |= String.Compare(node.Name, name, true) == 0;
				if (!used)
					return name;
			}
		}

		/// <summary>
		/// A new pin, not yet added, with a name no symbol of the block has.
		/// </summary>
		public object AddSymbol()
		{
			PinVariable pin = new PinVariable();
			pin.m_Parent = this;
			pin.Name = UniqueName("Pin", m_Symbols);
			return pin;
		}

		public void AddSymbol(object symbol)
		{
			m_Symbols.Add((ModelNode)symbol);
		}

		public void RemoveSymbol(object symbol)
		{
			m_Symbols.Items.Remove(symbol);
		}

		internal static UserBlock Load(XmlElement e)
		{
			UserBlock block = new UserBlock();
			block.m_Name = e.GetAttribute("Name");
			block.m_Description = Attr(e, "Description", "");
			block.m_Password = Attr(e, "Password", "");
			foreach (XmlElement child in e.ChildNodes.OfType<XmlElement>())
			{
				if (child.Name == "Pin")
					block.m_Symbols.Add(PinVariable.Load(child));
				else if (child.Name == "Variable")
					block.m_Symbols.Add(ProgramVariable.Load(child));
				else if (child.Name == "Block")
				{
					InnerBlock inner = InnerBlock.Load(child);
					inner.m_Parent = block;
					block.m_Blocks.Add(inner);
				}
				else if (child.Name == "Attributes")
				{
					block.m_Attributes = new UserAttributeList();
					block.m_Attributes.m_Parent = block;
					foreach (XmlElement a in child.SelectNodes("Attribute"))
					{
						UserAttribute attribute = new UserAttribute();
						attribute.Name = a.GetAttribute("Name");
						attribute.Value = Attr(a, "Value", "");
						attribute.Description = Attr(a, "Description", "");
						block.m_Attributes.AddSymbol(attribute);
					}
				}
			}
			return block;
		}

		internal XmlElement Write(XmlDocument doc)
		{
			XmlElement e = doc.CreateElement("UserBlock");
			e.SetAttribute("Name", m_Name);
			e.SetAttribute("Description", m_Description);
			if (m_Password.Length > 0)
				e.SetAttribute("Password", m_Password);
			foreach (Variable symbol in m_Symbols)
				e.AppendChild(symbol.Write(doc, symbol is PinVariable ? "Pin" : "Variable"));
			foreach (InnerBlock block in m_Blocks)
				e.AppendChild(block.Write(doc));
			if (m_Attributes != null)
			{
				XmlElement list = doc.CreateElement("Attributes");
				foreach (UserAttribute attribute in m_Attributes.Symbols)
				{
					XmlElement a = doc.CreateElement("Attribute");
					a.SetAttribute("Name", attribute.Name);
					a.SetAttribute("Value", attribute.Value);
					a.SetAttribute("Description", attribute.Description);
					list.AppendChild(a);
				}
				e.AppendChild(list);
			}
			return e;
		}
	}

	/// <summary>
	/// A user block that a program definition runs, with its schedule.
	/// </summary>
	public class TopUserBlock : ModelNode, ITopUserBlock
	{
		private string m_Description = "";
		private int m_ExecutionIndex;
		private int m_Period;
		private int m_ExecutionLimit;

		public string Description { get { return m_Description; } set { m_Description = value; } }
		public int ExecutionIndex { get { return m_ExecutionIndex; } set { m_ExecutionIndex = value; } }
		public int Period { get { return m_Period; } set { m_Period = value; } }
		public int ExecutionLimit { get { return m_ExecutionLimit; } set { m_ExecutionLimit = value; } }
	}

	public class ProgramDef : ModelNode, IProgramDef
	{
		private ArrayList m_Blocks = new ArrayList();

		public IEnumerable Blocks { get { return m_Blocks; } }
		public override IEnumerable Children { get { return m_Blocks; } }

		internal static ProgramDef Load(XmlElement e)
		{
			ProgramDef program = new ProgramDef();
			program.m_Name = e.GetAttribute("Name");
			foreach (XmlElement b in e.SelectNodes("TopUserBlock"))
			{
				TopUserBlock top = new TopUserBlock();
				top.Name = b.GetAttribute("Name");
				top.Description = Attr(b, "Description", "");
				top.ExecutionIndex = Int32.Parse(Attr(b, "ExecutionIndex", "0"));
				top.Period = Int32.Parse(Attr(b, "Period", "0"));
				top.ExecutionLimit = Int32.Parse(Attr(b, "ExecutionLimit", "0"));
				top.m_Parent = program;
				program.m_Blocks.Add(top);
			}
			return program;
		}

		internal XmlElement Write(XmlDocument doc)
		{
			XmlElement e = doc.CreateElement("ProgramDef");
			e.SetAttribute("Name", m_Name);
			foreach (TopUserBlock top in m_Blocks)
			{
				XmlElement b = doc.CreateElement("TopUserBlock");
				b.SetAttribute("Name", top.Name);
				b.SetAttribute("Description", top.Description);
				b.SetAttribute("ExecutionIndex", top.ExecutionIndex.ToString());
				b.SetAttribute("Period", top.Period.ToString());
				b.SetAttribute("ExecutionLimit", top.ExecutionLimit.ToString());
				e.AppendChild(b);
			}
			return e;
		}
	}

	public class TableRow
	{
		private double m_X;
		private double m_Y;

		public double X { get { return m_X; } set { m_X = value; } }
		public double Y { get { return m_Y; } set { m_Y = value; } }
	}

	/// <summary>
	/// A lookup table: rows of X and Y.
	/// </summary>
	public class TableDef : ModelNode, ITableDef
	{
		private BindingList<TableRow> m_Rows = new BindingList<TableRow>();

		public BindingList<TableRow> Rows { get { return m_Rows; } }

		internal static TableDef Load(XmlElement e)
		{
			TableDef table = new TableDef();
			table.m_Name = e.GetAttribute("Name");
			foreach (XmlElement r in e.SelectNodes("Row"))
			{
				TableRow row = new TableRow();
				row.X = Double.Parse(r.GetAttribute("X"), System.Globalization.CultureInfo.InvariantCulture);
				row.Y = Double.Parse(r.GetAttribute("Y"), System.Globalization.CultureInfo.InvariantCulture);
				table.m_Rows.Add(row);
			}
			return table;
		}

		internal XmlElement Write(XmlDocument doc)
		{
			XmlElement e = doc.CreateElement("TableDef");
			e.SetAttribute("Name", m_Name);
			foreach (TableRow row in m_Rows)
			{
				XmlElement r = doc.CreateElement("Row");
				r.SetAttribute("X", row.X.ToString(System.Globalization.CultureInfo.InvariantCulture));
				r.SetAttribute("Y", row.Y.ToString(System.Globalization.CultureInfo.InvariantCulture));
				e.AppendChild(r);
			}
			return e;
		}
	}

	/// <summary>
	/// A library of user blocks kept in the container's own file, with its program and table definitions.
	/// </summary>
	public class UserBlockLibrary : ModelNode, IUserBlockLibrary
	{
		private string m_Description = "";
		private ArrayList m_UserBlocks = new ArrayList();
		private ArrayList m_Definitions = new ArrayList();

		public string Description { get { return m_Description; } set { m_Description = value; } }
		public LibraryType LibType { get { return LibraryType.User; } }
		public string ProductVersion { get { return Container != null ? Container.ProductVersion : ""; } }
		public IEnumerable UserBlocks { get { return m_UserBlocks; } }

		public override IEnumerable Children
		{
			get
			{
				ArrayList children = new ArrayList(m_UserBlocks);
				children.AddRange(m_Definitions);
				return children;
			}
		}

		internal static UserBlockLibrary Load(XmlElement e)
		{
			UserBlockLibrary library = new UserBlockLibrary();
			library.m_Name = e.GetAttribute("Name");
			library.m_Description = Attr(e, "Description", "");
			foreach (XmlElement child in e.ChildNodes.OfType<XmlElement>())
			{
				ModelNode node = null;
				if (child.Name == "UserBlock")
					library.m_UserBlocks.Add(node = UserBlock.Load(child));
				else if (child.Name == "ProgramDef")
					library.m_Definitions.Add(node = ProgramDef.Load(child));
				else if (child.Name == "TableDef")
					library.m_Definitions.Add(node = TableDef.Load(child));
				if (node != null)
					node.m_Parent = library;
			}
			return library;
		}

		internal XmlElement Write(XmlDocument doc)
		{
			XmlElement e = doc.CreateElement("UserBlockLibrary");
			e.SetAttribute("Name", m_Name);
			e.SetAttribute("Description", m_Description);
			foreach (UserBlock block in m_UserBlocks)
				e.AppendChild(block.Write(doc));
			foreach (ModelNode definition in m_Definitions)
				e.AppendChild(definition is ProgramDef ? ((ProgramDef)definition).Write(doc) : ((TableDef)definition).Write(doc));
			return e;
		}
	}
}

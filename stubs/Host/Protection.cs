// Stand-in for the host program's password protection: a container's root protection remembers the user blocks
// whose password was entered; a block's protection asks through the root's Authorize event.
using System;
using System.Collections.Generic;
using QuataTro.Automation;
using QuataTro.Host;

namespace QuataTro.Automation
{
	public class RootProtection : IProtection
	{
		private List<UserBlock> m_Opened = new List<UserBlock>();

		public event AuthorizeEventHandler Authorize;
		public event EventHandler PasswordChanged;

		public bool CanAccess(AccessRight right, bool b)
		{
			return true;
		}

		/// <summary>
		/// Forgets every entered password, so that the next access asks again.
		/// </summary>
		public void FlushPasswords()
		{
			m_Opened.Clear();
		}

		/// <summary>
		/// Whether the block may be read: it has no password, its password was entered before, or (when
		/// prompt is set) the Authorize handler gives the right one now.
		/// </summary>
		internal bool CanAccess(UserBlock block, bool prompt)
		{
			if (!block.HasPassword || m_Opened.Contains(block))
				return true;
			if (!prompt || Authorize == null)
				return false;
			AuthorizeEventArgs e = new AuthorizeEventArgs(block.Name);
			Authorize(this, e);
			if (e.Cancel || e.Password != block.m_Password)
				return false;
			m_Opened.Add(block);
			return true;
		}

		internal void OnPasswordChanged(UserBlock block)
		{
			m_Opened.Remove(block);
			if (PasswordChanged != null)
				PasswordChanged(block, EventArgs.Empty);
		}
	}

}

namespace QuataTro.Host
{
	public class BlockProtection : IProtection
	{
		private UserBlock m_Block;

		public BlockProtection(UserBlock block)
		{
			m_Block = block;
		}

		private RootProtection Root
		{
			get
			{
				LibraryContainer container = m_Block.Container;
				return container != null ? (RootProtection)container.Protection : new RootProtection();
			}
		}

		public event AuthorizeEventHandler Authorize
		{
			add { Root.Authorize += value; }
			remove { Root.Authorize -= value; }
		}

		public event EventHandler PasswordChanged
		{
			add { Root.PasswordChanged += value; }
			remove { Root.PasswordChanged -= value; }
		}

		public bool CanAccess(AccessRight right, bool b)
		{
			return Root.CanAccess(m_Block, b);
		}
	}
}

// Stand-in for the host program's search and validation of a library container's model.
using System;
using System.Collections.Generic;
using QuataTro.Automation;
using QuataTro.Util;

namespace QuataTro.Host
{
	public partial class LibraryContainer
	{
		/// <summary>
		/// Adds every object whose name is the text, ignoring case (only global variables with
		/// GlobalVariablesOnly); true when one was found.
		/// </summary>
		public bool Search(string text, HowToSearch howTo, SearchOptions options, SearchResults results)
		{
			bool found = false;
			foreach (ModelNode node in AllNodes())
			{
				Variable variable = node as Variable;
				if (String.Compare(node.Name, text, true) == 0 &&
					((options & SearchOptions.GlobalVariablesOnly) == 0 || variable != null && variable.Scope == Scope.Global))
				{
					results.Add(node);
					found = true;
				}
			}
			return found;
		}

		/// <summary>
		/// Reports, as warnings at their places, connections to no variable, names used twice in
		/// one symbol list, and inner blocks of a type no referenced library provides.
		/// </summary>
		public void Validate(ref IErrorContext errorContext)
		{
			foreach (ModelNode node in AllNodes())
			{
				Variable variable = node as Variable;
				if (variable != null && variable.Connection.Length > 0 && variable.ResolveConnection() == null)
					errorContext.ReportError(node.Location, ErrorType.Warning, "The connection " + variable.Connection + " names no variable.");
				InnerBlock inner = node as InnerBlock;
				if (inner != null && m_Libraries.Provider(inner.BlockType) == null)
					errorContext.ReportError(node.Location, ErrorType.Warning, "No referenced library provides the block type " + inner.BlockType + ".");
				IBlock block = node as IBlock;
				if (block == null)
					continue;
				HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
				foreach (ModelNode symbol in block.SymbolList)
					if (!names.Add(symbol.Name))
						errorContext.ReportError(symbol.Location, ErrorType.Warning, "The name " + symbol.Name + " is used twice in " + block.Name + ".");
			}
		}
	}
}

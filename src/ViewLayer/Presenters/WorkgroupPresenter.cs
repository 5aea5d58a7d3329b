#region Using directives

using System;
using System.Windows.Forms;
using CoreClient.ViewLayer.Interfaces;
#endregion

namespace CoreClient.ViewLayer.Presenters
{
    /// <summary>
    /// Summary description for WorkgroupPresenter.
    /// </summary>
    public class WorkgroupPresenter
    {
        #region private members

        /// <summary>
        /// A reference to the Workgroup view
        /// </summary>
        private readonly IWorkgroupView _workgroupView;

        #endregion

        #region events

        /// <summary>
        /// OnWorkgroupSelection handler - raised after the user has clicked on a workgroup node
        /// </summary>
        public event TreeNodeMouseClickEventHandler OnWorkgroupSelection;

        #endregion

        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="view">IWorkgroupView</param>
        public WorkgroupPresenter(IWorkgroupView view)
        {
            // The presenter and view hold references to each other; the view calls back through
            // Presenter.
            _workgroupView = view;
            view.Presenter = this;
        }

        #endregion

        #region public methods

		/// <summary>
		/// Helper method to get the workgroups from the model
		/// </summary>
		internal System.Collections.Generic.Dictionary<uint, string> GetWorkgroups ()
		{
			// Keys are workgroup IDs and values are their names, as supplied by the agent.
			return ThinClientApp.Agent.GetWorkgroups();
		}

        /// <summary>
        /// Notify the screen on right-click of the treeview.
        /// </summary>
        internal void WorkgroupChanged (TreeNodeMouseClickEventArgs e)
        {
            // Raise the event
            OnWorkgroupSelection?.Invoke(this, e);
        }

		/// <summary>
		/// Helper method to get the SPA sets for a workgroup
		/// </summary>
		internal Array GetSetsForWorkgroup (uint workgroupID)
		{
			// The set names for one workgroup come straight from the agent; this class does not
			// check the ID.
			return ThinClientApp.Agent.GetSPASetNamesForWorkgroup(workgroupID);
		}

		/// <summary>
		/// Helper method to get the active workgroup
		/// </summary>
		/// <returns>uint</returns>
		internal uint GetActiveWorkgroup ()
		{
			// Lets the view pick the active workgroup so it can mark it in the tree.
			return ThinClientApp.Agent.GetActiveWorkgroup ();
		}

        #endregion
    }
}

/*
 * Contract for a workgroup view: workgroup names by numeric ID, the selected ID, and receiving its
 * presenter.
 */
using System.Collections.Generic;
using CoreClient.ViewLayer.Presenters;

namespace CoreClient.ViewLayer.Interfaces
{
    public interface IWorkgroupView
    {
        Dictionary<uint, string> workgroups { get; }

        int SelectedWorkgroupID { get; }       

        WorkgroupPresenter Presenter { set; }
    }
}

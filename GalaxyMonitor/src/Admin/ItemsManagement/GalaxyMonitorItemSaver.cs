/*
 * Saves a panel item and brings its group, zone and output child items in line with the ids
 * checked in the user control, doing the work on a BackgroundWorker. Run starts the work; DoWork
 * saves the parent, reads the existing children of each kind, deletes those whose ids are no
 * longer checked, then creates items for checked ids that have none. A progress report follows
 * each of the ten stages. Progress and completion go to the user control, and Cancel asks for a
 * stop that is honoured between stages and inside the child loops.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GalaxyMonitor.Admin.ItemsUserControls;
using TORDABEX.Galaxy.Common.Configurations;
using TORDABEX.Galaxy.Common.Definitions;
using VideoOS.Platform;

namespace GalaxyMonitor.Admin.ItemsManagement
{

	/// <summary>
	/// One progress report: the step reached out of the total, a message, and ResultOk, which is
	/// null until the final state sets it to true.
	/// </summary>
	class GalaxyMonitorItemSaverState
	{
		public GalaxyMonitorItemSaverState(int total, int step)
		{
			TotalSteps = total;
			Step = step;
			ResultOk = null;
		}

		public int TotalSteps { get; private set; }
		public int Step { get; private set; }
		public int Percentage
		{
			// Float division keeps fractions before scaling; step 3 of 10 gives 0.3 * 100 = 30.
			// Every caller passes a total of 10, so each step adds 10 percent.
			get { return (int)((float)Step / TotalSteps * 100f); }
		}

		public string Message { get; set; }

		public bool? ResultOk { get; set; }

	}

	/// <summary>
	/// The groups, zones and outputs lists hold the checked ids; they are compared as strings with
	/// the GroupZoneOutputId property of existing children.
	/// </summary>
	class GalaxyMonitorItemSaver
	{
		private Item _parentItem;
		private IEnumerable<String> _groups;
		private IEnumerable<String> _zones;
		private IEnumerable<String> _outputs;
		private GalaxyMonitorUserControl _userControl;

		/// <summary>
		/// Set to false when the work starts and to true only after every stage has finished
		/// without cancellation.
		/// </summary>
		public bool FinishedOk { get; private set; }

		private readonly BackgroundWorker _worker = new BackgroundWorker();


		public GalaxyMonitorItemSaver(Item parentItem, IEnumerable<String> groups, IEnumerable<String> zones, IEnumerable<String> outputs, GalaxyMonitorUserControl userControl)
		{
			this._parentItem = parentItem;
			this._groups = groups;
			this._zones = zones;
			this._outputs = outputs;
			this._userControl = userControl;


			_worker.WorkerReportsProgress = true;
			_worker.WorkerSupportsCancellation = true;
			_worker.DoWork += Worker_DoWork;
			_worker.ProgressChanged += Worker_ProgressChanged;
			_worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
		}

		internal void Run()
		{
			// While a save is running, a second Run call is ignored.
			if (!_worker.IsBusy)
				_worker.RunWorkerAsync();
		}

		internal void Cancel()
		{
			if (_worker.WorkerSupportsCancellation)
			{
				// CancelAsync only sets CancellationPending; DoWork sees it at its next check and
				// marks the run as cancelled.
				_worker.CancelAsync();
			}
		}
		private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs args)
		{

			// When Run was called on the UI thread, BackgroundWorker raises this and the completed
			// event on that thread, so the control can update itself directly.
			_userControl.ShowSaveProgress(args);

		}

		private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
		{


			_userControl.ShowSaveProgressEnd(args);

		}

		private void Worker_DoWork(object sender, DoWorkEventArgs e)
		{
			FinishedOk = false;
			ReportProgress(10, _worker, e, 0, "Started");
            // The parent's map icon is set and the parent saved before any child is touched.
            _parentItem.MapIconKey = GalaxyMonitorCommonDefinitions.Icons.Galaxy_Enable;
            Configuration.Instance.SaveItemConfiguration(GalaxyMonitorDefinition.GalaxyMonitorPluginId, _parentItem);

		        ReportProgress(10, _worker, e, 1, "Parent saved");
			if (_worker.CancellationPending)
			{
				e.Cancel = true;
				return;
			}

			// Each kind's existing children are read before any deletion, so the save stage
			// compares against this earlier list. That list still holds the deleted items, but
			// their ids are not checked, so they never block a new item.
			var existingGroups = Configuration.Instance.GetItemConfigurations(GalaxyMonitorDefinition.GalaxyMonitorPluginId, _parentItem, GalaxyMonitorDefinition.GalaxyMonitorGroupKind);
		        ReportProgress(10, _worker, e, 2, "Retrieving existing groups");
			if (_worker.CancellationPending)
			{
				e.Cancel = true;
				return;
			}

			var existingZones = Configuration.Instance.GetItemConfigurations(GalaxyMonitorDefinition.GalaxyMonitorPluginId, _parentItem, GalaxyMonitorDefinition.GalaxyMonitorZoneKind);
		        ReportProgress(10, _worker, e, 3, "Retrieving existing zones");
			if (_worker.CancellationPending)
			{
				e.Cancel = true;
				return;
			}

			var existingOutputs = Configuration.Instance.GetItemConfigurations(GalaxyMonitorDefinition.GalaxyMonitorPluginId, _parentItem, GalaxyMonitorDefinition.GalaxyMonitorOutputKind);
		        ReportProgress(10, _worker, e, 4, "Retrieving existing outputs");
			if (_worker.CancellationPending)
			{
				e.Cancel = true;
				return;
			}

			// Deletion runs before saving, and children are matched by their GroupZoneOutputId.
			DeleteItemChilds(_parentItem.FQID.ObjectId, _groups, existingGroups, _worker);
		        ReportProgress(10, _worker, e, 5, "Groups unchecked, deleted");
			if (_worker.CancellationPending)
			{
				e.Cancel = true;
				return;
			}

			DeleteItemChilds(_parentItem.FQID.ObjectId, _zones, existingZones, _worker);
		        ReportProgress(10, _worker, e, 6, "Zones unchecked, deleted");
			if (_worker.CancellationPending)
			{
				e.Cancel = true;
				return;
			}

			DeleteItemChilds(_parentItem.FQID.ObjectId, _outputs, existingOutputs, _worker);
		        ReportProgress(10, _worker, e, 7, "Outputs unchecked, deleted");
			if (_worker.CancellationPending)
			{
				e.Cancel = true;
				return;
			}

			// Each kind gets its own starting map icon.
			SaveItemChilds(_parentItem.FQID.ObjectId, _groups, existingGroups, GalaxyMonitorDefinition.GalaxyMonitorGroupKind, GalaxyMonitorCommonDefinitions.Icons.Group_Unset, _worker);
		        ReportProgress(10, _worker, e, 8, "Groups checked, saved");
			if (_worker.CancellationPending)
			{
				e.Cancel = true;
				return;
			}

			SaveItemChilds(_parentItem.FQID.ObjectId, _zones, existingZones, GalaxyMonitorDefinition.GalaxyMonitorZoneKind, GalaxyMonitorCommonDefinitions.Icons.Zone_UnknownStatus, _worker);
		        ReportProgress(10, _worker, e, 9, "Zones checked, saved");
			if (_worker.CancellationPending)
			{
				e.Cancel = true;
				return;
			}

			SaveItemChilds(_parentItem.FQID.ObjectId, _outputs, existingOutputs, GalaxyMonitorDefinition.GalaxyMonitorOutputKind, GalaxyMonitorCommonDefinitions.Icons.Output_On, _worker);
		        ReportProgress(10, _worker, e, 10, "Outputs checked, saved");
			if (_worker.CancellationPending)
			{
				e.Cancel = true;
				return;
			}

			ReportProgressEnded(10, _worker, e);
			FinishedOk = true;
		}

		private GalaxyMonitorItemSaverState ReportProgressEnded(int totalSteps, BackgroundWorker worker, DoWorkEventArgs e)
		{
			// The final state has step equal to total, 100 percent, and ResultOk true. It only
			// sets e.Result and sends no progress report, so the last ProgressChanged is step 10.
			var state = new GalaxyMonitorItemSaverState(totalSteps, totalSteps) { ResultOk = true };

			e.Result = state;

			return state;
		}

		private void ReportProgress(int totalSteps, BackgroundWorker worker, DoWorkEventArgs e, int step, string message)
		{
			var state = new GalaxyMonitorItemSaverState(totalSteps, step) { Message = message };
			// e.Result is overwritten at each step, so when the run ends without cancellation it
			// holds the ResultOk state from ReportProgressEnded.
			e.Result = state;
			worker.ReportProgress(state.Percentage, state);
		}

		private void DeleteItemChilds(Guid objectId, IEnumerable<String> newItems, List<Item> existingItems, BackgroundWorker worker)
		{
			// Example: existing children with ids "1" and "2" and checked ids "2" and "3": the
			// item with id "1" is deleted and "2" is kept.
			for (int i = 0; i < existingItems.Count; i++)
			{
				Item item = existingItems[i];
				// The match is an exact, case-sensitive string comparison against the item id, so a
				// renamed child is kept.
				if (!newItems.Contains(item.GetProperty(GalaxyItemPropertiesKeys.GroupZoneOutputId)))
					Configuration.Instance.DeleteItemConfiguration(GalaxyMonitorDefinition.GalaxyMonitorPluginId, item);
				// The cancel check follows each item, so a stop can leave only part of the list
				// deleted.
				if (_worker.CancellationPending)
					return;
			}
		}


		private void SaveItemChilds(Guid parentObjectId, IEnumerable<String> names, List<Item> existingItems, Guid kind, Guid iconKey, BackgroundWorker worker)
		{
			// This id list is fixed before the loop, so a name that appears twice in names
			// creates two items.
			var existingItemIds = existingItems.Select(i => i.GetProperty(GalaxyItemPropertiesKeys.GroupZoneOutputId));
			foreach (var checkedItemName in names)
			{
				// With existing ids "1" and "2" and checked ids "2" and "3", only "3" gets a new
				// item.
				if (!existingItemIds.Contains(checkedItemName)) // save new monitor item
				{
					Guid objectId = Guid.NewGuid();
					// The child is created on the master site's server under the parent's object
					// id, with a fresh object id and the checked id as its name.
					var newConfigurationItem = new Item(EnvironmentManager.Instance.MasterSite.ServerId, parentObjectId, objectId, checkedItemName, FolderType.No, kind);
                    // The checked name is stored under GroupZoneOutputId for every kind. The item
                    // managers read it back as the group, zone or output id.
                    newConfigurationItem.Properties.Add(GalaxyItemPropertiesKeys.GroupZoneOutputId.ToString(), checkedItemName);
                    if (kind == GalaxyMonitorCommonDefinitions.GalaxyMonitorZoneKind)
                    {
                        // Zones also get a ZoneType property taken from the default zone type in
                        // the settings, stored as the enum's name.
                        var zoneType = (ZoneType)GalaxySettings.Default.DefaultZoneType;
                        newConfigurationItem.Properties.Add(GalaxyItemPropertiesKeys.ZoneType.ToString(), zoneType.ToString());
                    }
                    newConfigurationItem.MapIconKey = iconKey;
                    Configuration.Instance.SaveItemConfiguration(GalaxyMonitorDefinition.GalaxyMonitorPluginId, newConfigurationItem);
				}
				// Items created before a stop stay saved.
				if (_worker.CancellationPending)
					return;
			}
		}


	}
}

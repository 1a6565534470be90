/*
 * Walks a SQL Server schema through a transform in stages, each run on its own BackgroundWorker.
 * Loading the form lists servers. Choosing a server opens a Connect dialog and lists its
 * databases. Choosing a database maps it through the shared ITransform into one model, whose
 * entities fill the checked table list. Selecting a table draws its columns and associations in
 * the tree, and Compose hands the selected database's mapped object to the transform. Across these
 * steps, _loading silences check handlers while code sets checks itself, _cancel holds the newest
 * step's cancellation source for the Cancel button, and Chat events drive the progress bar and
 * elapsed-time timer.
 */
namespace BelteRia.Visual.Transform
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using Interchange.Interfaces;
    using Domain;
    using Domain.Interfaces;
    using Timer = System.Threading.Timer;

    /// <inheritdoc />
    /// <summary>
    /// Provides the visual transform
    /// </summary>
    public partial class Identify : Form
    {
        #region structures

        /// <summary>
        /// TreeNode Type
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto, Pack = 8)]
        private struct TVITEM
        {
            /// <summary>
            /// Item attribute mask
            /// </summary>
            public int mask;

            /// <summary>
            /// The node identity
            /// </summary>
            public nint hItem;

            /// <summary>
            /// Node state
            /// </summary>
            public int state;

            /// <summary>
            /// Node state mask
            /// </summary>
            public int stateMask;

            /// <summary>
            /// The members from here on are never written by this form, but they must stay so the
            /// marshaled struct keeps the native TVITEM field order and size. The TreeView reads
            /// the whole struct even though the TVIF_STATE mask set in HideCheckBox only makes
            /// hItem, state and stateMask meaningful.
            /// </summary>
            [MarshalAs(UnmanagedType.LPTStr)]
            private readonly string lpszText;

            /// <summary>
            /// The text buffer length follows the text pointer, as in the native layout; zero here
            /// because no text is sent.
            /// </summary>
            private readonly int cchTextMax;
            private readonly int iImage;
            private readonly int iSelectedImage;
            private readonly int cChildren;
            /// <summary>
            /// The final member is pointer-sized (nint), like hItem, so the marshaled size follows
            /// the process bitness, with Pack = 8 keeping pointer fields on their natural boundary.
            /// </summary>
            private readonly nint lParam;
        }
        #endregion

        #region constants

        /// <summary>
        /// Visual control identifier for unit testing
        /// </summary>
        private const string LinearId = "LinearId8";

        /// <summary>
        /// Server loading prompt
        /// </summary>
        private const string FeedBackLoad = "Loading...";

        /// <summary>
        /// Server prompt
        /// </summary>
        private const string FeedBackPrompt = "Please select an instance source";

        /// <summary>
        /// Microsoft SQL browser source
        /// </summary>
        private const string FeedBackSmoNetwork = "Network Microsoft SQL Instances...";

        /// <summary>
        /// ODBC browser source
        /// </summary>
        private const string FeedBackOdbc = "ODBC File DSN...";

        /// <summary>
        /// Column label
        /// </summary>
        private const string FeedBackColumns = "Columns";

        /// <summary>
        /// Association label
        /// </summary>
        private const string FeedBackAssociations = "Associations";

        /// <summary>
        /// Diagram table exclusion
        /// </summary>
        private const string FeedBackDiagram = "dbo.sysdiagrams";

        /// <summary>
        /// Treemap excluded node ImageIndex
        /// </summary>
        private const int FeedBackExclude = 2;

        /// <summary>
        /// Treemap warning node ImageIndex
        /// </summary>
        private const int FeedBackWarn = 4;

        /// <summary>
        /// Treemap resolved node ImageIndex
        /// </summary>
        private const int FeedBackResolved = 5;

        /// <summary>
        /// Treemap primary key + identity node ImageIndex
        /// </summary>
        private const int FeedBackPrimaryIdentity = 6;

        /// <summary>
        /// Treemap primary key node ImageIndex
        /// </summary>
        private const int FeedBackPrimary = 7;

        /// <summary>
        /// Treemap foreign key node ImageIndex
        /// </summary>
        private const int FeedBackForeign = 8;

        /// <summary>
        /// Treemap identity node ImageIndex
        /// </summary>
        private const int FeedBackIdentity = 9;

        /// <summary>
        /// Treemap relation node ImageIndex
        /// </summary>
        private const int FeedBackRelation = 12;

        /// <summary>
        /// Treemap host node ImageIndex
        /// </summary>
        private const int FeedBackSystem = 13;
        #endregion

        #region fields

        /// <summary>
        /// Inidicates loading in progress
        /// </summary>
        private bool _loading;

        /// <summary>
        /// Cancellation token source
        /// </summary>
        private CancellationTokenSource _cancel;

        /// <summary>
        /// Status bar timer
        /// </summary>
        private Timer _timer;

        /// <summary>
        /// Source connection information
        /// </summary>
        private ConnectionInfo _connectionInfo;
        #endregion

        #region fields - background task

        /// <summary>
        /// Servers background thread
        /// </summary>
        private readonly BackgroundWorker _wrkServers = new();

        /// <summary>
        /// Databases background thread
        /// </summary>
        private readonly BackgroundWorker _wrkDatabases = new();

        /// <summary>
        /// Tables background thread
        /// </summary>
        private readonly BackgroundWorker _wrkTables = new();

        /// <summary>
        /// Compose background thread
        /// </summary>
        private readonly BackgroundWorker _wrkCompose = new();

        /// <summary>
        /// Report background thread
        /// </summary>
        private readonly BackgroundWorker _wrkReport = new();
        #endregion

        #region fields - timers

        /// <summary>
        /// strat date stamp
        /// </summary>
        private DateTime _stepStart = DateTime.Now;

        /// <summary>
        /// Map time elapsed
        /// </summary>
        private TimeSpan _mapTime = new(0, 0, 0);

        /// <summary>
        /// Report time elapsed
        /// </summary>
        private TimeSpan _reportTime = new(0, 0, 0);

        /// <summary>
        /// Create time elapsed
        /// </summary>
        private TimeSpan _createTime = new(0, 0, 0);
        #endregion

        #region fields - transform implementation

        /// <summary>
        /// Transform implementation
        /// </summary>
        private readonly ITransform _transform = new TransformMsSql();
        #endregion

        #region initialization

        /// <inheritdoc />
        /// <summary>
        /// Default constructor
        /// </summary>
        public Identify()
        {
            // Any failure while building the form or wiring its workers is shown to the user
            // instead of propagating out of the constructor.
            try
            {
                // Creates the controls and attaches their designer-declared handlers, including
                // Form1_Load, which starts the first background step.
                InitializeComponent();

                // Worker handlers must be attached before any RunWorkerAsync call; the first such
                // call comes from Form1_Load, which can only run after this constructor has
                // returned and the form is shown.
                InitializeBackgroundWorkers();
                // Called after the workers are wired, so any handlers it attaches would see fully
                // configured workers.
                InitializeConstructEvents();
            }
            catch(Exception ex)
            {
                // Errors are routed through InvokeEx like every other error report on this form,
                // so the same call works from the UI thread or a worker thread.
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Background workers initialization
        /// </summary>
        private void InitializeBackgroundWorkers()
        {
            try 
            {
                // Each worker pairs a DoWork handler, which BackgroundWorker runs on a thread-pool
                // thread, with a RunWorkerCompleted handler, which is raised on the UI thread when
                // the worker is started from it; the completed handlers undo the disabling done by
                // the DoWork handlers.
                _wrkServers.DoWork += GetServersAsync;
                _wrkServers.RunWorkerCompleted += GetServersCompleted;
                // Database listing reads _connectionInfo, which CboServer_SelectedIndexChanged
                // sets just before starting this worker.
                _wrkDatabases.DoWork += GetDatabasesAsync;
                _wrkDatabases.RunWorkerCompleted += GetDatabasesCompleted;
                // Table mapping reads the selected lstDatabase item at run time, so it always maps
                // whatever database is selected when the worker begins.
                _wrkTables.DoWork += GetTablesAsync;
                _wrkTables.RunWorkerCompleted += GetTablesCompleted;
                // The compose worker takes its IMapped through RunWorkerAsync's argument, read
                // back from e.Argument in BeginComposeAsync, so the worker never has to read
                // lstDatabase itself.
                _wrkCompose.DoWork += BeginComposeAsync;
                _wrkCompose.RunWorkerCompleted += EndComposeAsync;
                // The report worker only toggles controls; CreateReportCompleted restores them.
                _wrkReport.DoWork += CreateReportAsync;
                _wrkReport.RunWorkerCompleted += CreateReportCompleted;
            }
            catch(Exception ex)
            {
                // Reported like the constructor's own errors so a wiring failure does not stop the
                // form from opening.
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Construct form event handlers
        /// </summary>
        private void InitializeConstructEvents()
        {
        }
        #endregion

        #region event processors

        /// <summary>
        /// Cancel button event processor
        /// </summary>
        /// <param name="sender">Control raising event</param>
        /// <param name="e">Event arguments</param>
        private void BtnCancel_Click(object? sender, EventArgs e) 
        {
            // _cancel holds the source created by the latest long step (database listing, table
            // mapping, compose), or none if no step has run yet, hence the null-conditional call.
            // Cancelling only signals the token; the transform call holding that token decides
            // when to stop.
            _cancel?.Cancel();
            // Disabled at once so a second click cannot be queued; HideCancel, reached through
            // EnableMapping in each completed handler, hides it again.
            btnCancel.InvokeEx(c => c.Enabled = false);
        }

        /// <summary>
        /// Server selection event processor
        /// </summary>
        /// <param name="sender">Control raising event</param>
        /// <param name="e">Event arguments</param>
        private void CboServer_SelectedIndexChanged(object? sender, EventArgs e) 
        {
            // SelectedIndex becomes -1 when code clears the selection, as the cancel branch below
            // does; that assignment raises this handler again, and it must return here instead of
            // opening another dialog.
            if(cboServer.SelectedIndex == - 1) 
            {
                return;
            }

            // The prompt entry is selected by GetServersCompleted after it attaches nothing yet,
            // and by no user choice of a real source, so there is nothing to connect to.
            if(cboServer.Text == FeedBackPrompt) 
            {
                return;
            }

            // Once a real source is chosen the prompt is dropped; RemoveAt(0) relies on the prompt
            // sitting at index 0, which is where both GetServersCompleted and the cancel branch
            // below insert it.
            if(cboServer.Items.Contains(FeedBackPrompt)) 
            {
                cboServer.Items.RemoveAt(0);
            }

            try 
            {
                // The ODBC entry only shows a warning and leaves the current lists as they are.
                if(cboServer.Text == FeedBackOdbc) 
                {
                    this.InvokeEx(c => c.DisplayMessage(MessageBoxIcon.Warning, "Disabled", "Odbc feature disabled in this release"));
                    return;
                }

                // RunWorkerAsync on a busy BackgroundWorker throws InvalidOperationException, so a
                // server change during database listing is ignored instead.
                if(_wrkDatabases.IsBusy) 
                {
                    return;
                }

                // The network entry opens the dialog with the "Server\\Instance" placeholder and
                // false as the second argument; a named server opens it with its own name and
                // true. Both get the shared _transform, and the dialog is disposed at the end of
                // this block.
                using var connect = new Connect(cboServer.Text == FeedBackSmoNetwork ? "Server\\Instance" : cboServer.Text, cboServer.Text != FeedBackSmoNetwork, _transform) { StartPosition = FormStartPosition.CenterParent };
                // On cancel the selection is cleared first, which re-enters this handler and
                // returns at the -1 check, and then the prompt is put back at index 0 so the next
                // real choice removes it again.
                if(connect.ShowDialog(this) == DialogResult.Cancel) 
                {
                    cboServer.InvokeEx(c =>
                    {
                        c.SelectedIndex = -1;
                        c.Items.Insert(0, FeedBackPrompt);
                    });

                    connect.Visible = false;
                    return;
                }

                // Copied before the worker starts, because GetDatabasesAsync reads _connectionInfo
                // on the worker thread and throws if it is still null.
                _connectionInfo = connect.ConnectionInfo;

                connect.Visible = false;

                // Databases, tables and the entity tree all belong to the previous server, so they
                // are emptied before the new listing begins.
                lstDatabase.InvokeEx(c => c.Items.Clear());
                chkTable.InvokeEx(c => c.Items.Clear());
                tvwGraph.InvokeEx(c => c.Nodes.Clear());

                // The wait cursor is reset by GetDatabasesCompleted once listing ends, whether it
                // succeeded or not.
                Cursor = Cursors.WaitCursor;
                _wrkDatabases.RunWorkerAsync();
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Database selection event processor
        /// </summary>
        /// <param name="sender">Control raising event</param>
        /// <param name="e">Event arguments</param>
        private void LstDatabase_SelectedIndexChanged(object? sender, EventArgs e) 
        {
            try 
            {
                // A database change while tables are still being mapped is ignored, because
                // starting a busy BackgroundWorker throws InvalidOperationException.
                if(_wrkTables.IsBusy) 
                {
                    return;
                }

                // The cursor is reset by GetTablesCompleted; GetTablesAsync itself reads the newly
                // selected database.
                Cursor = Cursors.WaitCursor;
                _wrkTables.RunWorkerAsync();
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Database selection mouse wheel prevention
        /// </summary>
        /// <param name="sender">Raising control</param>
        /// <param name="e">mouse arguments</param>
        private void LstDatabase_MouseWheel(object? sender, MouseEventArgs e) 
        {
        }

        /// <summary>
        /// CheckedListBox item check event processor
        /// </summary>
        /// <param name="sender">Control raising event</param>
        /// <param name="e">Event arguments</param>
        private void ChkTable_ItemCheck(object? sender, ItemCheckEventArgs e)
        {
            // _loading is set while code itself changes checks (Select All, Clear All, table
            // loading); returning here keeps those changes from being counted twice or rewriting
            // Include.
            if(_loading)
            {
                return;
            }

            try
            {
                // ItemCheck is raised before the new state is applied, so CheckedItems.Count still
                // holds the old total and is corrected by one on the next lines. Example: 10
                // tables with 3 checked, the user checks a fourth: count 10, selected 3 becomes 4,
                // status reads "4 of 10 tables selected".
                var count = chkTable.Items.Count;
                var selected = chkTable.CheckedItems.Count;

                var include = e.NewValue == CheckState.Checked;
                selected = include ? selected + 1 : selected - 1;

                // The list items are the IEntity objects added by GetTablesAsync, so the user's
                // choice is written straight onto the model entity that compose and the
                // association images read.
                var entity = (IEntity)chkTable.Items[e.Index];
                
                entity.Include = include;
                // The tree only shows the currently selected entity; its Associations branch is
                // rebuilt so it reflects the changed Include value. The node-count check matters
                // because Associated reads Nodes[0] without checking.
                if(chkTable.SelectedItem is IEntity shown && tvwGraph.Nodes.Count > 0)
                {
                    Associated(shown);
                }

                // Compose is usable only while at least one table will be checked after this
                // change.
                btnCompose.InvokeEx(c => c.Enabled = selected > 0);
                HideReport();

                // Select All needs more than one table to be meaningful; Clear All needs at least
                // one checked.
                this.InvokeEx(f => f.btnAllTables.Enabled = count > 1);
                this.InvokeEx(f => f.btnClear.Enabled = selected > 0);

                SetStatus($"{selected.ToString(CultureInfo.InvariantCulture)} of {count.ToString(CultureInfo.InvariantCulture)} tables selected");
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// CheckedListBox Selection event processor
        /// </summary>
        /// <param name="sender">Control raising event</param>
        /// <param name="e">Event arguments</param>
        private void ChkTable_SelectedIndexChanged(object? sender, EventArgs e)
        {
            try
            {
                // The tree is emptied and disabled first so the previous entity's nodes do not
                // stay visible while the new one is drawn.
                tvwGraph.InvokeEx(c => c.Enabled = false);
                tvwGraph.InvokeEx(c => c.Nodes.Clear());

                HideReport();
                HideCompose();
                HideLaunch();

                // The selected item is read through InvokeEx into a captured local, the same way
                // as on the worker paths.
                IEntity? entity = null;
                chkTable.InvokeEx(c => entity = (IEntity?)c.SelectedItem);
                // A null selection ends here; the exception is caught below and shown through
                // DisplayError.
                if(entity is null)
                {
                    throw new Exception("Unable to resolve Entity");
                }

                // MapEntity runs on a thread-pool task with _loading set, so the node.Checked
                // assignments it makes raise AfterCheck without TvwGraph_AfterCheck writing Skip
                // back onto the attributes; the finally clears the flag even if drawing fails.
                void T()
                {
                    try
                    {
                        _loading = true;
                        MapEntity(entity);
                    }
                    catch(Exception ex)
                    {
                        this.InvokeEx(c => c.DisplayError(ex));
                    }
                    finally
                    {
                        _loading = false;
                    }
                }

                // The task is not awaited, so the lines below run while the tree may still be
                // filling; errors inside it are reported by T itself.
                _ = Task.Run(T);

                // ShowCompose enables Compose from the current checked count, not from the
                // selection.
                ShowReport();
                ShowCompose();
                HideLaunch();

                tvwGraph.InvokeEx(c => c.Enabled = true);
                // Restores the cursor that the database and table steps left as a wait cursor.
                this.InvokeEx(f => f.Cursor = Cursors.Default);
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// CheckedListBox mouse wheel prevention
        /// </summary>
        /// <param name="sender">Raising control</param>
        /// <param name="e">mouse arguments</param>
        private void ChkTable_MouseWheel(object? sender, MouseEventArgs e) 
        {
        }

        /// <summary>
        /// TreeView check event processor
        /// </summary>
        /// <param name="sender">Control raising event</param>
        /// <param name="e">Event arguments</param>
        private void TvwGraph_AfterCheck(object? sender, TreeViewEventArgs e) 
        {

            // Node checks set while MapEntity draws the tree arrive here with _loading true and
            // must not change Skip.
            if(_loading) 
            {
                return;
            }

            if(e.Node is null)
            {
                throw new Exception("Unable to resolve TvwGraph node");
            }

            ((IAttribute)e.Node.Tag).Skip = !e.Node.Checked;

            // The tree always shows the entity selected in chkTable, so that entity is read back
            // to rebuild its associations after a column's Skip flag changes.
            IEntity? entity = null;
            chkTable.InvokeEx(c => entity = (IEntity?)c.SelectedItem);
            if(entity is null)
            {
                throw new Exception("Unable to resolve chkTable item");
            }

            // Rebuilds the Associations branch of the entity node at Nodes[0] so it reflects the
            // attribute just changed.
            Associated(entity);
        }

        /// <summary>
        /// TreeView mouse wheel prevent
        /// </summary>
        /// <param name="sender">Raising control</param>
        /// <param name="e">Mouse arguments</param>
        private void TvwGraph_MouseWheel(object? sender, MouseEventArgs e) 
        {
        }

        /// <summary>
        /// Form load event processor
        /// </summary>
        /// <param name="sender">Raising control</param>
        /// <param name="e">Event arguments</param>
        private void Form1_Load(object? sender, EventArgs e) 
        {
            try 
            {
                // Load normally fires once, so the busy check only guards a repeated Load.
                if(_wrkServers.IsBusy) 
                {
                    return;
                }

                // GetServersCompleted resets the cursor once the server list is filled.
                Cursor = Cursors.WaitCursor;
                _wrkServers.RunWorkerAsync();
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Select all event processor
        /// </summary>
        /// <param name="sender">Raising control</param>
        /// <param name="e">Event arguments</param>
        private void BtnAllTables_Click(object? sender, EventArgs e) 
        {
            try 
            {
                // With _loading set, each SetItemChecked below skips ChkTable_ItemCheck, so this
                // loop sets Include itself and the status and buttons are computed once
                // afterwards.
                _loading = true;

                int i;
                // The counter is declared outside the loop because its final value equals the item
                // count, used below. Example: 7 tables leave i = 7, giving "7 of 7 tables
                // selected" with Select All (7 > 1) and Clear All (7 > 0) enabled.
                for(i = 0; i < chkTable.Items.Count; i++) 
                {
                    ((IEntity)chkTable.Items[i]).Include = true;
                    chkTable.SetItemChecked(i, true);
                }

                btnAllTables.Enabled = i > 1;
                btnClear.Enabled = i > 0;

                SetStatus($"{i.ToString(CultureInfo.InvariantCulture)} of {i.ToString(CultureInfo.InvariantCulture)} tables selected");
                // ShowCompose reads CheckedItems.Count, which now equals the item count.
                ShowCompose();
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
            finally 
            {
                // Cleared in finally so a failure part-way through the loop does not leave check
                // handling switched off.
                _loading = false;
            }
        }

        /// <summary>
        /// Clear selections event processor
        /// </summary>
        /// <param name="sender">Raising control</param>
        /// <param name="e">Event arguments</param>
        private void BtnClear_Click(object? sender, EventArgs e) 
        {
            try 
            {
                // Same suppression as Select All: Include is cleared here because
                // ChkTable_ItemCheck will return early.
                _loading = true;

                for(var i = 0; i < chkTable.Items.Count; i++) 
                {
                    ((IEntity)chkTable.Items[i]).Include = false;
                    chkTable.SetItemChecked(i, false);
                }

                // Select All stays usable whenever there is more than one table to select.
                btnAllTables.Enabled = chkTable.Items.Count > 1;
                btnClear.Enabled = false;

                // Example: with 12 tables listed the status reads "0 of 12 tables selected".
                SetStatus($"0 of {chkTable.Items.Count.ToString(CultureInfo.InvariantCulture)} tables selected");
                // With nothing checked, ShowCompose disables the Compose button.
                ShowCompose();
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
            finally 
            {
                _loading = false;
            }
        }

        /// <summary>
        /// Report generation processor
        /// </summary>
        /// <param name="sender">Raising control</param>
        /// <param name="e">Event arguments</param>
        private void BtnReport_Click(object? sender, EventArgs e) 
        {
            try 
            {

                // A click while a report is running is ignored instead of throwing from
                // RunWorkerAsync.
                if(!_wrkReport.IsBusy) 
                {
                    Cursor = Cursors.WaitCursor;
                    _wrkReport.RunWorkerAsync();
                }
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Compose event processor
        /// </summary>
        /// <param name="sender">Raising control</param>
        /// <param name="e">Event arguments</param>
        private void BtnCompose_Click(object? sender, EventArgs e) 
        {
            try 
            {
                // The selected database item is the object GetTablesAsync mapped, so its model and
                // entity Include flags carry the user's table and column choices into the dialog
                // and the compose worker.
                var mapped = (IMapped?)lstDatabase.InvokeEx(c => c.SelectedItem);
                // A fresh source is in place while the dialog is open; Compose replaces _cancel
                // again with its own source when the worker starts.
                _cancel = new CancellationTokenSource();

                // Only an OK result continues; any other result leaves everything as it was.
                using var compose = new Compose(mapped) { StartPosition = FormStartPosition.CenterParent };
                if(compose.ShowDialog(this) != DialogResult.OK) 
                {
                    return;
                }

                compose.Visible = false;

                // Checked after the dialog so an OK during a running compose is dropped rather
                // than making RunWorkerAsync throw.
                if(_wrkCompose.IsBusy) 
                {
                    return;
                }

                // The mapped object travels as the worker argument and is read from e.Argument in
                // BeginComposeAsync.
                _wrkCompose.RunWorkerAsync(mapped);
            }
            catch(Exception ex) 
            {
                // HandleException joins inner exception messages into one dialog and turns a
                // cancellation into a plain "Operation cancelled" warning.
                HandleException(ex, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region background tasks

        /// <summary>
        /// Server enumeration background task
        /// </summary>
        /// <param name="sender">Raising object</param>
        /// <param name="e">Event arguments</param>
        private void GetServersAsync(object? sender, DoWorkEventArgs e) 
        {
            try 
            {
                // Runs on the worker thread, so every control change here goes through InvokeEx;
                // timing is reset and every action is disabled until GetServersCompleted.
                SetStatus("Identifying Server instances...");
                ClearTiming();
                DisableMapping();
                HideReport();
                HideCompose();
                HideLaunch();

                // All four lists are emptied because a new server list invalidates every database,
                // table and tree entry below it.
                cboServer.InvokeEx(c => c.Items.Clear());
                lstDatabase.InvokeEx(c => c.Items.Clear());
                chkTable.InvokeEx(c => c.Items.Clear());
                tvwGraph.InvokeEx(c => c.Nodes.Clear());
                // The loading entry is a placeholder removed by GetServersCompleted; the network
                // entry stays as the first real choice.
                cboServer.InvokeEx(c => c.Items.Add(FeedBackLoad));
                cboServer.InvokeEx(c => c.Items.Add(FeedBackSmoNetwork));
                
                // Servers are listed through a separate TransformMsSql instance rather than the
                // shared _transform.
                var transform = new TransformMsSql();
                // Each server name is added through its own InvokeEx call after the two fixed
                // entries.
                foreach(var server in transform.GetServers())
                {
                    cboServer.InvokeEx(c => c.Items.Add(server));
                }
            }
            catch(Exception ex) 
            {
                HandleException(ex, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Server enumeration completion task
        /// </summary>
        /// <param name="sender">Raising object</param>
        /// <param name="e">Event arguments</param>
        private void GetServersCompleted(object? sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // RunWorkerCompleted runs on the UI thread here, which is why the loading entry
                // below is removed without InvokeEx.
                ClearStatus();

                if (cboServer.Items.Contains(FeedBackLoad)) 
                {
                    cboServer.Items.Remove(FeedBackLoad);
                }

                // The prompt is inserted at index 0 and selected before the selection handler is
                // attached, so this selection does not open the Connect dialog; from here on user
                // choices do.
                cboServer.InvokeEx(c => c.Items.Insert(0, FeedBackPrompt));
                cboServer.InvokeEx(c => c.SelectedIndex = 0);
                cboServer.InvokeEx(c => c.SelectedIndexChanged += CboServer_SelectedIndexChanged);

                // EnableMapping re-enables the server and database controls and hides the Cancel
                // button that DisableMapping showed.
                EnableMapping();
                this.InvokeEx(f => f.Cursor = Cursors.Default);
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Database enumeration background task
        /// </summary>
        /// <param name="sender">Raising object</param>
        /// <param name="e">Event arguments</param>
        private void GetDatabasesAsync(object? sender, DoWorkEventArgs e)
        {
            try 
            {
                // Disables every action until GetDatabasesCompleted re-enables them.
                SetStatus("Identifying databases...");
                DisableMapping();

                lstDatabase.InvokeEx(c => c.Items.Clear());
                chkTable.InvokeEx(c => c.Items.Clear());

                ClearTiming();
                HideReport();
                HideCompose();
                HideLaunch();

                // Without a selected server there is nothing to list; the completed handler still
                // runs and re-enables the form.
                if(cboServer.InvokeEx(c => c.SelectedIndex < 0)) 
                {
                    return;
                }

                // _connectionInfo is only set after a successful Connect dialog; reaching here
                // without it is reported as an error.
                if(_connectionInfo is null)
                {
                    throw new Exception("Missing connection info");
                }

                // The same source is stored in _cancel for the Cancel button and disposed by the
                // using declaration when this method exits.
                using var cancel = _cancel = new CancellationTokenSource();
                // Each returned structure becomes a list item; GetTablesAsync and BtnCompose_Click
                // later cast the selected item to IMapped.
                foreach(var database in _transform.GetStructures(_connectionInfo.InitialSource, _connectionInfo.UserId, _connectionInfo.Password, _connectionInfo.Impersonate, _cancel.Token)) 
                {
                    lstDatabase.InvokeEx(c => c.Items.Add(database));
                }
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Database enumeration completion task
        /// </summary>
        /// <param name="sender">Raising object</param>
        /// <param name="e">Event arguments</param>
        private void GetDatabasesCompleted(object? sender, RunWorkerCompletedEventArgs e) 
        {
            try 
            {
                ClearStatus();
                EnableMapping();
                this.InvokeEx(f => f.Cursor = Cursors.Default);
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Table enumeration background task
        /// </summary>
        /// <param name="sender">Raising object</param>
        /// <param name="e">Event arguments</param>
        private void GetTablesAsync(object? sender, DoWorkEventArgs e) 
        {
            // A new Chat per run; its events feed the timer, progress bar and status, and the
            // finally removes the handlers so they only hear this run.
            var chat = new Chat();

            chat.BeginMapping += BeginMapping;
            chat.EntityMapped += EntityMapped;
            chat.EndMapping += EndMapping;
            chat.ChangeStatus += ChangeStatus;

            try 
            {
                SetStatus("Identifying database tables...");

                // The table list and tree are cleared before checking the selection, so clearing
                // the database selection (as Compose does) also empties them.
                chkTable.InvokeEx(c => c.Items.Clear());
                tvwGraph.InvokeEx(c => c.Enabled = false);
                tvwGraph.InvokeEx(c => c.Nodes.Clear());
                DisableMapping();
                ClearTiming();
                HideReport();
                HideCompose();
                HideLaunch();

                // No database selected means nothing to map; this is the path taken when Compose
                // resets the selection to -1.
                if(lstDatabase.InvokeEx(c => c.SelectedIndex == -1)) 
                {
                    return;
                }

                var mapped = (IMapped?)lstDatabase.InvokeEx(c => c.SelectedItem);

                // _cancel is replaced so the Cancel button targets this mapping run, and the
                // source is disposed when the block ends.
                using(var cancel = _cancel = new CancellationTokenSource()) 
                {
                    // Map runs on a task while this worker thread blocks on Wait; a failure or
                    // cancellation surfaces as an AggregateException, which HandleException
                    // reports, showing a cancel warning for OperationCanceledException.
                    Task.Run(() => _transform.Map(mapped, 0, chat, new Collection<string>(), _cancel.Token), _cancel.Token).Wait();

                    // Exactly one model is expected after mapping; entities are read only from
                    // Models[0].
                    if(mapped.Models.Count != 1)
                    {
                        throw new Exception("Missing Model info");
                    }

                    // Items are added with their current Include as the check state; _loading
                    // keeps ChkTable_ItemCheck from recounting for each one.
                    _loading = true;
                    foreach(var entity in mapped.Models[0].Entities) 
                    {
                        // The database diagram table is never listed, so it cannot be checked in
                        // the form.
                        if (entity.Formal == FeedBackDiagram) continue;
                        chkTable.InvokeEx(c => c.Items.Add(entity, entity.Include));
                    };
                }
            }
            catch(Exception ex) 
            {
                HandleException(ex, MessageBoxIcon.Error);
            }
            finally 
            {
                // Cleared in finally so an error during loading still re-enables check handling.
                _loading = false;

                chat.BeginMapping -= BeginMapping;
                chat.EntityMapped -= EntityMapped;
                chat.EndMapping -= EndMapping;
                chat.ChangeStatus -= ChangeStatus;
            }
        }

        /// <summary>
        /// Table enumeration completion task
        /// </summary>
        /// <param name="sender">Raising object</param>
        /// <param name="e">Event arguments</param>
        private void GetTablesCompleted(object? sender, RunWorkerCompletedEventArgs e) 
        {
            try 
            {
                // Stops the elapsed timer that the BeginMapping chat event started and shows the
                // final map time.
                EndMapTiming();
                // Reports how many entities arrived already included, using the check states set
                // while loading.
                SetStatus($"{chkTable.CheckedItems.Count} of {chkTable.Items.Count.ToString(CultureInfo.InvariantCulture)} tables selected");

                EnableMapping();
                this.InvokeEx(f => f.Cursor = Cursors.Default);
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }
        #endregion

        #region chat processors

        /// <summary>
        /// Initialize major progress bar
        /// </summary>
        /// <param name="sender">Raising object</param>
        /// <param name="e">Chat event arguments</param>
        private void BeginMapping(object sender, BeginMappingEventArgs e)
        {
            // Raised through Chat when mapping begins; e.Count becomes the progress bar maximum
            // and the elapsed timer starts.
            BeginMapTiming();
            BeginMinor(e.Count);
        }

        /// <summary>
        /// Increment models count
        /// </summary>
        /// <param name="sender">Raising object</param>
        /// <param name="e">Chat event arguments</param>
        private void EntityMapped(object sender, EntityMappedEventArgs e) 
        {
            // Each mapped entity moves the progress bar one step.
            ExtendMinor();
        }

        /// <summary>
        /// Initialize model progress bar
        /// </summary>
        /// <param name="sender">Raising object</param>
        /// <param name="e">Chat event arguments</param>
        private void EndMapping(object? sender, EventArgs e) 
        {
            this.InvokeEx(_ =>
            {
                // Forces the bar full at the end regardless of how many steps were reported.
                tsProgressMinor.Value = tsProgressMinor.Maximum;
                tsProgressMinor?.ProgressBar?.Update();
            });
        }

        /// <summary>
        /// Chat status notification
        /// </summary>
        /// <param name="sender">Raising object</param>
        /// <param name="e">Status event arguments</param>
        private void ChangeStatus(object? sender, ChangeStatusEventArgs e) 
        {
            // Status text raised by the transform through Chat is shown in the status strip.
            this.InvokeEx(_ =>
            {
                SetStatus(e.Status);
            });
        }
        #endregion

        #region mapping

        /// <summary>
        /// Processes a Model entity
        /// </summary>
        /// <param name="entity">Model entity</param>
        void MapEntity(IEntity entity)
        {
            try
            {
                // The fully qualified name is both key and text of the root node, which is added
                // as Nodes[0] of the just-cleared tree.
                var fqn = entity.TargetFqn();

                tvwGraph.InvokeEx(c =>
                {
                    // The entity's mapping value, cast to int, is used directly as an index into
                    // imgMap; the column branch uses the entity's column mapping the same way.
                    var entityImage = (int)entity.GetMapping();

                    var nodeEntity = c.Nodes.Add(fqn, fqn, entityImage, entityImage);
                    // Checkboxes are removed from structural nodes so only column nodes can be
                    // checked.
                    HideCheckBox(c, nodeEntity);
                    nodeEntity.Tag = entity;

                    var columnImage = (int)entity.GetColumnMapping();
                    var columnNodes = nodeEntity.Nodes.Add(FeedBackColumns, FeedBackColumns, columnImage, columnImage);
                    HideCheckBox(c, columnNodes);

                    // The Associations branch starts empty and is found later by its key, not its
                    // position; Associated fills it at the end of this method and rebuilds it on
                    // check changes.
                    nodeEntity.Nodes.Add(FeedBackAssociations, FeedBackAssociations, FeedBackRelation, FeedBackRelation);
                    HideCheckBox(c, nodeEntity.LastNode);

                    // Only the first attribute whose Formal matches LinearId exactly (ordinal,
                    // case-sensitive) is left out of the tree; any later match is drawn.
                    var skipColumn = false;
                    foreach (var attribute in entity.Attributes) 
                    {
                        if(!skipColumn && string.CompareOrdinal(attribute.Formal, LinearId) == 0) 
                        {
                            skipColumn = true;
                            continue;
                        }

                        // Mapping values 1 and 3 (Fail and Unsupported in imgMap) show the Exclude
                        // image. Otherwise non-user attributes get the host image, and user
                        // attributes pick by Basis: primary and identity give 6, identity alone 9,
                        // primary alone 7, neither keeps the mapping image. Example: Primary true,
                        // Identity false gives 7.
                        var image = (int)attribute.GetMapping();
                        var attributeImage = image switch
                        {
                            3 or 1 => FeedBackExclude,
                            _ => !attribute.IsUser() ? FeedBackSystem : (attribute.Basis ?? throw new Exception("Basis expected")).Primary && attribute.Basis.Identity ? FeedBackPrimaryIdentity : attribute.Basis.Identity ? FeedBackIdentity : attribute.Basis.Primary ? FeedBackPrimary : image
                        };

                        // Attributes that received the host image are left out of the tree
                        // entirely.
                        if(attributeImage == FeedBackSystem) continue;
                        var nodeColumn = columnNodes.Nodes.Add(attribute.LinearId8, attribute.Origin, attributeImage, attributeImage);

                        // Excluded and primary-key columns get no checkbox, so they cannot be
                        // skipped here; every other column's checkbox mirrors !Skip, and
                        // TvwGraph_AfterCheck writes user changes back.
                        switch(attributeImage) 
                        {
                            case FeedBackExclude:
                            case FeedBackPrimaryIdentity:
                            case FeedBackPrimary:
                                HideCheckBox(c, nodeColumn);
                                break;
                            default:
                                nodeColumn.Checked = !attribute.Skip;
                                break;
                        }

                        // The tag lets TvwGraph_AfterCheck cast the node back to its IAttribute.
                        nodeColumn.Tag = attribute;

                        // Only the System Type row can show the Unsupported image (when the
                        // mapping value is 3); every other detail row uses Resolved.
                        var signalLevel = image == 3 ? 3 : FeedBackResolved;

                            // The switch above never touched Basis for mapping values 1 and 3, so
                            // those attributes are checked here before their detail rows read it.
                            if((object?)attribute.Basis is null)
                            {
                                throw new Exception("Basis expected");
                            }

                            // Detail rows have empty keys and no checkbox; they only display
                            // values.
                            nodeColumn.Nodes.Add(string.Empty, $"Primary Key -> {attribute.Basis.Primary.ToString()}", FeedBackResolved, FeedBackResolved);
                            HideCheckBox(c, nodeColumn.LastNode);

                            nodeColumn.Nodes.Add(string.Empty, $"Identity Field -> {attribute.Basis.Identity.ToString()}", FeedBackResolved, FeedBackResolved);
                            HideCheckBox(c, nodeColumn.LastNode);

                            nodeColumn.Nodes.Add(string.Empty, $"Foreign Key -> {attribute.Basis.Foreign.ToString()}", FeedBackResolved, FeedBackResolved);
                            HideCheckBox(c, nodeColumn.LastNode);

                            nodeColumn.Nodes.Add(string.Empty, $"Nullable -> {attribute.Basis.Nullable.ToString()}", FeedBackResolved, FeedBackResolved);
                            HideCheckBox(c, nodeColumn.LastNode);

                            nodeColumn.Nodes.Add(string.Empty, $"System Type -> {attribute.BaseData.SystemType}", signalLevel, signalLevel);
                            HideCheckBox(c, nodeColumn.LastNode);

                            nodeColumn.Nodes.Add(string.Empty, $"Maximum Length -> {attribute.BaseData.MaximumLength.ToString(CultureInfo.InvariantCulture)}", FeedBackResolved, FeedBackResolved);
                            HideCheckBox(c, nodeColumn.LastNode);

                            nodeColumn.Nodes.Add(string.Empty, $"Precision -> {attribute.BaseData.NumericPrecision.ToString(CultureInfo.InvariantCulture)}", FeedBackResolved, FeedBackResolved);
                            HideCheckBox(c, nodeColumn.LastNode);

                            nodeColumn.Nodes.Add(string.Empty, $"Scale -> {attribute.BaseData.NumericScale.ToString(CultureInfo.InvariantCulture)}", FeedBackResolved, FeedBackResolved);
                            HideCheckBox(c, nodeColumn.LastNode);

                            // The default-constraint row appears only for a non-empty constraint;
                            // a null constraint makes the comparison false and is skipped as well.
                            if(attribute.Basis.DefaultConstraint?.Length > 0) 
                            {
                                nodeColumn.Nodes.Add(string.Empty, $"Default Constraint -> {attribute.Basis.DefaultConstraint}", FeedBackResolved, FeedBackResolved);
                                HideCheckBox(c, nodeColumn.LastNode);
                            }

                            // A keyed Structure sub-branch groups the attribute's Structure values
                            // under the column.
                            var structure = nodeColumn.Nodes.Add("Structure", "Structure", FeedBackResolved, FeedBackResolved);
                            HideCheckBox(c, structure);

                            structure.Nodes.Add(string.Empty, $"Interpretation -> {attribute.Structure.Interpret.ToString()}", FeedBackResolved, FeedBackResolved);
                            HideCheckBox(c, structure.LastNode);

                            structure.Nodes.Add(string.Empty, $"Fusion -> {attribute.Structure.Fusion.ToString()}", FeedBackResolved, FeedBackResolved);
                            HideCheckBox(c, structure.LastNode);

                            structure.Nodes.Add(string.Empty, $"Cardinality -> {attribute.Structure.Cardinality.ToString()}", FeedBackResolved, FeedBackResolved);
                            HideCheckBox(c, structure.LastNode);
                    }

                    // Runs inside the same InvokeEx delegate, so the entity node just added is
                    // Nodes[0] when Associated looks for it.
                    Associated(entity);
                    columnNodes.Expand();
                    nodeEntity.Expand();
                });
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Processes a Model entity associations
        /// </summary>
        /// <param name="entity">Model entity</param>
        private void Associated(IEntity entity) 
        {
            tvwGraph.InvokeEx(c => 
            {
                // Assumes the entity node is Nodes[0] and has a direct child keyed Associations;
                // callers either just drew the tree or check Nodes.Count first.
                var nodes = c.Nodes[0];
                // Find with false searches only direct children of the entity node.
                var assoc = nodes.Nodes.Find(FeedBackAssociations, false)[0];
                // Cleared on every call so repeated calls rebuild the branch instead of appending
                // duplicates.
                assoc.Nodes.Clear();
                foreach(var alias in entity.Associates) 
                {
                    // An association whose host and donor are the same is listed only when Self()
                    // holds.
                    if(alias.Host == alias.Donor && !alias.Self()) 
                    {
                        continue;
                    }

                    var include = alias.Include();
                    var target = alias.DonorEntity.TargetFqn();

                    // A not-included association sets the entity node to the warning image unless
                    // it already shows Exclude (index 2), and always marks the Associations branch
                    // itself with the warning image.
                    if(!include) 
                    {
                        if (nodes.ImageIndex != 2)
                        {
                            nodes.ImageIndex = FeedBackWarn;
                            nodes.SelectedImageIndex = FeedBackWarn;
                        }

                        assoc.ImageIndex = FeedBackWarn;
                        assoc.SelectedImageIndex = FeedBackWarn;
                    }

                    // Included associations show Resolved; otherwise Warn if either the host or
                    // the donor side is included, else Exclude.
                    var aliasImage = include ? FeedBackResolved : (alias.HostInclude() || alias.DonorInclude() ? FeedBackWarn : FeedBackExclude);
                    var aliasNodes = assoc.Nodes.Add(target, target, aliasImage, aliasImage);
                    HideCheckBox(c, aliasNodes);

                    foreach (var join in alias.Associations) 
                    {
                        // Each join row reads as cardinality, host column, then donor entity and
                        // donor column, separated by " : ", " <- " and ".".
                        var joinName = $"{alias.Cardinality.ToString()} : {join.HostAttribute.Origin} <- {alias.DonorEntity.Origin}.{join.DonorAttribute.Origin}";
                        aliasNodes.Nodes.Add(string.Empty, joinName, FeedBackForeign, FeedBackForeign);
                        HideCheckBox(c, aliasNodes.LastNode);
                    }
                }
                // Expands every level so the join rows are visible without clicking.
                assoc.ExpandAll();
            });
        }
        #endregion

        #region compose

        /// <summary>
        /// Composes object structure from Model
        /// </summary>
        /// <param name="mapped">Mapping object</param>
        private void Compose(IMapped mapped) 
        {
            // Same Chat pattern as table mapping: the form's progress and status handlers are
            // attached for this run and removed in finally.
            var chat = new Chat();

            chat.BeginMapping += BeginMapping;
            chat.EntityMapped += EntityMapped;
            chat.EndMapping += EndMapping;
            chat.ChangeStatus += ChangeStatus;

            try 
            {
                // _cancel is replaced so the visible Cancel button targets this compose, and the
                // source is disposed when the block ends.
                using(var cancel = _cancel = new CancellationTokenSource()) 
                {
                    // The transform fills this collection with failure messages when it reports
                    // false.
                    var failures = new Collection<string>();
                    // Compose runs on a task while .Result blocks this worker thread; a false
                    // result shows each collected failure as its own warning and skips the
                    // completion message.
                    if(!Task.Run(() => _transform.Compose(mapped, chat, failures, _cancel.Token), _cancel.Token).Result) 
                    {
                        foreach(var failure in failures) 
                        {
                            this.InvokeEx(f => f.DisplayMessage(MessageBoxIcon.Warning, "Failure", failure));
                        }

                        return;
                    }

                    this.InvokeEx(f => f.DisplayMessage(MessageBoxIcon.Information, "Compose", "Compose complete"));
                }
            }
            catch(AggregateException ae) 
            {
                // Exceptions from .Result arrive wrapped; each inner one is shown separately, then
                // "Compose failed" is thrown to BeginComposeAsync, which shows that as well.
                foreach(var e in ae.InnerExceptions) 
                {
                    this.InvokeEx(f => f.DisplayError(e));
                }

                throw new Exception("Compose failed");
            }
            catch(Exception ex) 
            {
                // A non-aggregate failure is shown, then replaced by "Compose failed" for
                // BeginComposeAsync to report.
                this.InvokeEx(f => f.DisplayError(ex));
                throw new Exception("Compose failed");
            }
            finally 
            {
                chat.BeginMapping -= BeginMapping;
                chat.EntityMapped -= EntityMapped;
                chat.EndMapping -= EndMapping;
                chat.ChangeStatus -= ChangeStatus;

                // Runs on success and failure alike: the mapped data is cleared and a collection
                // forced, so the same database must be reselected and mapped again before another
                // compose.
                mapped.Clear();
                GC.Collect();

                // Clearing the selection raises LstDatabase_SelectedIndexChanged, which starts the
                // table worker; with index -1 it only empties the table list and tree and returns.
                this.InvokeEx(f => f.lstDatabase.SelectedIndex = -1);
            }
        }
        #endregion

        #region utilities

        /// <summary>
        /// Sends creation notification message to service
        /// </summary>
        /// <param name="mapped">Mapping object</param>
        private void Notify(IMapped mapped) 
        {
        }

        /// <summary>
        /// Formats Url is supported format
        /// </summary>
        /// <param name="url">Url to format</param>
        /// <returns>Formatted Url</returns>
        private static string FormatUrl(string url) 
        {
            // Only one trailing slash is trimmed before "/data" is appended. Examples: "svc/api/"
            // becomes "svc/api/data", "svc/data/" becomes "svc/data", and "svc//" becomes
            // "svc//data".
            if(url.EndsWith("/")) 
            {
                url = url.Remove(url.Length - 1, 1);
            }

            if(!url.EndsWith("/data")) 
            {
                url += "/data";
            }

            return url;
        }
        #endregion

        #region report

        /// <summary>
        /// Report copying worker thread
        /// </summary>
        /// <param name="sender">Raising object</param>
        /// <param name="e">Event arguments</param>
        private void CreateReportAsync(object? sender, DoWorkEventArgs e) 
        {
            try 
            {
                // Runs on the report worker thread; CreateReportCompleted restores the controls.
                DisableMapping();
                HideReport();
                HideLaunch();
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Report copying completion thread
        /// </summary>
        /// <param name="sender">Raising object</param>
        /// <param name="e">Event arguments</param>
        private void CreateReportCompleted(object? sender, RunWorkerCompletedEventArgs e) 
        {
            try 
            {
                // EnableMapping also hides the Cancel button that DisableMapping showed.
                EnableMapping();
                ShowReport();
                HideLaunch();
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Initialize wait status
        /// </summary>
        /// <param name="sender">Raising object</param>
        /// <param name="e">Event arguments</param>
        private void BeginReport(object? sender, EventArgs e) 
        {
            try 
            {
                // Sets the wait cursor and status through the same InvokeEx path used from worker
                // threads.
                this.InvokeEx(f => f.Cursor = Cursors.WaitCursor);
                SetStatus("Generating report...");
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }
        #endregion

        #region transform

        /// <summary>
        /// Initialize wait status
        /// </summary>
        private void BeginCompose() 
        {
            try            
            {
                // Performs the same opening steps as BeginComposeAsync without starting the timer
                // or composing.
                this.InvokeEx(f => f.Cursor = Cursors.WaitCursor);
                SetStatus("Composing...");

                DisableMapping();
                ShowCancel();
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Terminate wait status
        /// </summary>
        private void EndCompose() 
        {
            try
            {
                // Fills and hides the progress bar before the controls are re-enabled.
                EndMinor();
                this.InvokeEx(f => f.Cursor = Cursors.Default);
                ClearStatus();
                HideCancel();
                EnableMapping();
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Composes object structure from processed entities
        /// </summary>
        /// <param name="sender">Raising object</param>
        /// <param name="e">Event arguments</param>
        private void BeginComposeAsync(object? sender, DoWorkEventArgs e) 
        {
            try
            {
                // Runs on the compose worker thread: wait cursor, status, timer and disabled
                // controls are set before Compose blocks this thread until the transform finishes.
                this.InvokeEx(f => f.Cursor = Cursors.WaitCursor);
                SetStatus("Composing...");

                BeginMapTiming();
                DisableMapping();
                ShowCancel();

                // The argument is the IMapped passed to RunWorkerAsync by BtnCompose_Click; a null
                // argument is reported like any other failure.
                var mapped = (IMapped?)e.Argument ?? throw new Exception("IMapped expected");
                Compose(mapped);
            }
            catch(Exception ex)
            {
                // The "Compose failed" exception thrown by Compose after it has shown the
                // underlying errors is reported here once more.
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Terminate wait status
        /// </summary>
        /// <param name="sender">Raising object</param>
        /// <param name="e">Event arguments</param>
        private void EndComposeAsync(object? sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Stops the timer started in BeginComposeAsync and shows the compose time, then
                // hides Cancel and re-enables the form on the UI thread.
                EndMinor();
                EndMapTiming();
                this.InvokeEx(f => f.Cursor = Cursors.Default);
                ClearStatus();
                HideCancel();
                EnableMapping();
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Terminate wait status
        /// </summary>
        /// <param name="sender">Raising object</param>
        /// <param name="e">Event arguments</param>
        private void EndReport(object? sender, EventArgs e) 
        {
            try                        
            {
                // Restores the cursor and clears the status text that BeginReport set.
                this.InvokeEx(f => f.Cursor = Cursors.Default);
                ClearStatus();
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Create Structure multithread operation
        /// </summary>
        /// <param name="sender">Raising object</param>
        /// <param name="e">Event arguments</param>
        private void CreateAsync(object? sender, DoWorkEventArgs e) 
        {
            try 
            {
                // Disables the form and the Compose button; CreateCompleted re-enables the mapping
                // controls but leaves Compose disabled.
                DisableMapping();
                HideCompose();
                HideLaunch();
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Create Structure completion task
        /// </summary>
        /// <param name="sender">Raising object</param>
        /// <param name="e">Event arguments</param>
        private void CreateCompleted(object? sender, RunWorkerCompletedEventArgs e) 
        {
            try
            {
                // Compose stays disabled after creation until a table check or selection calls
                // ShowCompose.
                EnableMapping();
                HideCompose();
                HideLaunch();
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Initialize wait status
        /// </summary>
        /// <param name="sender">Raising object</param>
        /// <param name="e">Event arguments</param>
        private void BeginCreate(object? sender, EventArgs e) 
        {
        }

        /// <summary>
        /// Terminate wait status
        /// </summary>
        /// <param name="sender">Raising object</param>
        /// <param name="e">Event arguments</param>
        private void EndCreate(object? sender, EventArgs e) 
        {
            try 
            {
                // Clears status, then adds the create time to the displayed total and hides the
                // progress bar.
                ClearStatus();
                EndCreateTiming();
                EndMinor();
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }
        #endregion

        #region formatting
        /// <summary>
        /// Timing thread processor
        /// </summary>
        /// <param name="state">State object</param>
        private void Timing(object? state) 
        {
            try 
            {
                // Called on a thread-pool thread by the timer, immediately and then every second,
                // to show time since the current step began.
                SetTime(DateTime.Now - _stepStart);
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Sets status text
        /// </summary>
        /// <param name="status">Text to display</param>
        private void SetStatus(string status) 
        {
            try 
            {
                // Called both from UI handlers and from worker threads, so the label is set
                // through InvokeEx.
                this.InvokeEx(_ => tsStatusLabel.Text = status);
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Clears status
        /// </summary>
        private void ClearStatus() 
        {
            try 
            {
                // An empty string is the cleared state of the status label.
                SetStatus(string.Empty);
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Sets main form controls enablement
        /// </summary>
        private void DisableMapping() 
        {
            try 
            {
                // Locks the server, database and table controls and shows Cancel, so every step
                // that disables the form also offers cancellation.
                cboServer.InvokeEx(c => c.Enabled = false);
                lstDatabase.InvokeEx(c => c.Enabled = false);
                btnAllTables.InvokeEx(c => c.Enabled = false);
                btnClear.InvokeEx(c => c.Enabled = false);
                chkTable.InvokeEx(c => c.Enabled = false);

                ShowCancel();
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Sets main form controls enablement
        /// </summary>
        private void EnableMapping() 
        {
            try 
            {
                // The inverse of DisableMapping: Select All needs at least one table here, and
                // Clear All needs at least one checked table.
                this.InvokeEx(c => c.Cursor = Cursors.Default);

                HideCancel();

                cboServer.InvokeEx(c => c.Enabled = true);
                lstDatabase.InvokeEx(c => c.Enabled = true);
                this.InvokeEx(_ => btnAllTables.Enabled = chkTable.Items.Count > 0);
                this.InvokeEx(_ => btnClear.Enabled = chkTable.CheckedItems.Count > 0);
                chkTable.InvokeEx(c => c.Enabled = true);

                // Also finishes and hides the minor progress bar, so every step that re-enables
                // the form ends with the bar hidden.
                EndMinor();
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Sets creation button visibility off
        /// </summary>
        private void HideReport() 
        {
        }

        /// <summary>
        /// Sets creation button visibility on
        /// </summary>
        private void ShowReport() 
        {
        }

        /// <summary>
        /// Sets Compose button visibility off
        /// </summary>
        private void HideCompose() 
        {
            try 
            {
                // Hiding Compose is done by disabling it; the button itself stays visible.
                btnCompose.InvokeEx(c => c.Enabled = false);
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Sets Compose button visibility on
        /// </summary>
        private void ShowCompose() 
        {
            try 
            {
                // Compose is usable only while at least one table is checked.
                btnCompose.InvokeEx(c => c.Enabled = chkTable.CheckedItems.Count > 0);
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Sets Cancel button visibility off
        /// </summary>
        private void HideCancel() 
        {
            try 
            {
                // Both hidden and disabled, so a cancel cannot be sent once a step has ended.
                btnCancel.InvokeEx(c => c.Visible = false);
                btnCancel.InvokeEx(c => c.Enabled = false);
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Sets Cancel button visibility on
        /// </summary>
        private void ShowCancel() 
        {
            try 
            {
                // Shown and enabled together so a click reaches BtnCancel_Click, which disables it
                // again after cancelling.
                btnCancel.InvokeEx(c => c.Visible = true);
                btnCancel.InvokeEx(c => c.Enabled = true);
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Sets Launch button visibility off
        /// </summary>
        private void HideLaunch() 
        {
        }

        /// <summary>
        /// Sets Launch button visibility on and url
        /// </summary>
        private void ShowLaunch() 
        {
        }

        /// <summary>
        /// Initialize major progress bar
        /// </summary>
        /// <param name="steps">Total steps</param>
        private void BeginMinor(int steps)
        {
            try
            {
                this.InvokeEx(_ =>
                    {
                        // The bar starts at 1 of steps and each EntityMapped adds one. Example: 40
                        // entities give a 0 to 40 bar starting at 1, and EndMapping or EndMinor
                        // forces it to 40.
                        tsProgressMinor.Visible = true;
                        tsProgressMinor.Minimum = 0;
                        tsProgressMinor.Maximum = steps;
                        tsProgressMinor.Step = 1;
                        tsProgressMinor.Value = 1;
                    }
                );
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Increment progress bar step
        /// </summary>
        private void ExtendMinor()
        {
            try
            {
                // PerformStep adds Step (1) to the bar's value.
                this.InvokeEx(_ => tsProgressMinor.PerformStep());
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Initialize minor progress bar
        /// </summary>
        private void EndMinor()
        {
            try
            {
                this.InvokeEx(_ =>
                {
                    // Filled, repainted, then held for 250 ms inside the delegate so the full bar
                    // can be seen before it is hidden.
                    tsProgressMinor.Value = tsProgressMinor.Maximum;
                    tsProgressMinor?.ProgressBar?.Update();
                    Thread.Sleep(250);
                    if(tsProgressMinor is not null) 
                    {
                        tsProgressMinor.Visible = false;
                    }
                });
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Sets all timing elements to zero
        /// </summary>
        private void ClearTiming() 
        {
            try 
            {
                // All three phase times reset to zero, and the label shows "0:00:00".
                _mapTime = new TimeSpan(0, 0, 0);
                _reportTime = new TimeSpan(0, 0, 0);
                _createTime = new TimeSpan(0, 0, 0);

                SetTime(_mapTime);
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Initializes map timing elements
        /// </summary>
        private void BeginMapTiming() 
        {
            try 
            {
                // The start stamp is taken first because the timer fires at once (due time 0) and
                // then every 1000 ms, each tick reading _stepStart.
                _stepStart = DateTime.Now;
                _timer = new Timer(Timing, null, 0, 1000);
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Terminates map timing elements
        /// </summary>
        private void EndMapTiming() 
        {
            try 
            {
                // Disposing stops the ticks; the final map time is measured from the same start
                // stamp.
                _timer?.Dispose();
                _mapTime = DateTime.Now - _stepStart;
                SetTime(_mapTime);
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Initializes report timing elements
        /// </summary>
        private void BeginReportTiming() 
        {
            try 
            {
                // Same timer pattern as map timing, for the report phase.
                _stepStart = DateTime.Now;
                _timer = new Timer(Timing, null, 0, 1000);
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Terminates map timing elements
        /// </summary>
        private void EndReportTiming() 
        {
            try 
            {
                // The display is cumulative. Example: a 1:30 map plus a 0:20 report shows
                // "0:01:50".
                _timer?.Dispose();
                _reportTime = DateTime.Now - _stepStart;
                SetTime(_mapTime + _reportTime);
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Initializes create timing elements
        /// </summary>
        private void BeginCreateTiming() 
        {
            try 
            {
                // Same timer pattern, for the create phase.
                _stepStart = DateTime.Now;
                _timer = new Timer(Timing, null, 0, 1000);
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Terminates map timing elements
        /// </summary>
        private void EndCreateTiming() 
        {
            try 
            {
                // Shows all three phases summed; continuing the example, a 0:10 create makes the
                // label "0:02:00".
                _timer?.Dispose();
                _createTime = DateTime.Now - _stepStart;
                SetTime(_mapTime + _reportTime + _createTime);
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }

        /// <summary>
        /// Sets display time
        /// </summary>
        /// <param name="duration">Total time elapsed</param>
        private void SetTime(TimeSpan duration) 
        {
            string format;

            try 
            {
                // Backslashes escape the colons in the custom TimeSpan format, and a leading %
                // marks a lone single-letter specifier. Examples: 65 seconds shows "0:01:05"; 1
                // day 2 h 3 min 4 s shows "1 2:03:04".
                format = duration.Days > 0 ? "%d %h\\:mm\\:ss" : "%h\\:mm\\:ss";

                this.InvokeEx(_ => tsTimeLabel.Text = duration.ToString(format));
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }
        }
        #endregion

        #region obsolete

        /// <summary>
        /// Reads statistics items into user interface
        /// </summary>
        private void ReadScalarStatistics() 
        {
        }

        /// <summary>
        /// Generates report
        /// </summary>
        /// <returns>String def of report</returns>
        private string CompileReport() 
        {
            // The string starts empty so the method can return just the closing brace if anything
            // before it fails.
            var report = string.Empty;

            try 
            {
                // Builds an RTF header with a font table, a color table and tab stops; the closing
                // brace added on return ends the group this first fragment opens.
                report = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang2057";
                report += "{\\fonttbl{\\f0\\fnil\\fcharset0 Microsoft Sans Serif;\\f1 Courier;}}";
                report += "{\\colortbl;\\red0\\green0\\blue0;\\red0\\green0\\blue255;\\red0\\green255\\blue255;\\red0\\green255\\blue0;\\red255\\green0\\blue255;\\red255\\green0\\blue0;\\red255\\green255\\blue0;\\red255\\green255\\blue255;\\red0\\green0\\blue128;\\red0\\green128\\blue128;\\red0\\green128\\blue0;\\red128\\green0\\blue128;\\red128\\green0\\blue0;\\red128\\green128\\blue0;\\red128\\green128\\blue128;\\red192\\green192\\blue192;}";
                report += "\\tx360\\tx720\\tx1080\\tx1440";
            }
            catch(Exception ex)
            {
                this.InvokeEx(c => c.DisplayError(ex));
            }

            return report + "}";
        }

        /// <summary>
        /// Displays exception to user
        /// </summary>
        /// <param name="ex">Exception</param>
        /// <param name="severity">Message box icon</param>
        private void HandleException(Exception ex, MessageBoxIcon severity) 
        {
            string errorMessage;

            // For an AggregateException the outer message is followed by each inner message on its
            // own line; any OperationCanceledException (TaskCanceledException derives from it)
            // replaces all of that with a single "Operation cancelled" warning.
            if(ex is AggregateException ae) 
            {
                errorMessage = ex.Message;

                foreach(var e in ae.InnerExceptions) 
                {
                    errorMessage += Environment.NewLine + e.Message;
                    if(e is not OperationCanceledException)
                    {
                        continue;
                    }

                    // Returns at once, so inner exceptions after the cancellation are not
                    // examined.
                    this.InvokeEx(f => f.DisplayMessage(MessageBoxIcon.Warning, "Cancelled", "Operation cancelled"));
                    return;
                }

                this.InvokeEx(f => f.DisplayMessage(severity, "Failure", errorMessage));
                return;
            }

            // Other exceptions are unwrapped along their InnerException chain. Example: A wrapping
            // B wrapping C yields three lines, A's message first.
            errorMessage = ex.Message;

            while(ex.InnerException is not null) 
            {
                errorMessage += Environment.NewLine + ex.InnerException.Message;
                ex = ex.InnerException;
            }

            this.InvokeEx(f => f.DisplayMessage(severity, "Failure", errorMessage));
        }

        // SendMessage Win32 API imported for the purpose of sending the mousewheel message directly 
        // to the control that references it

        /// <summary>
        /// Windows user32 dll API
        /// </summary>
        /// <param name="hWnd">Window handle</param>
        /// <param name="msg">Window message</param>
        /// <param name="wParam">Window parameter</param>
        /// <param name="lParam">Window item structure</param>
        /// <returns>status</returns>
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern nint SendMessage(nint hWnd, int msg, nint wParam, ref TVITEM lParam);

        /// <summary>
        /// TreeView item state
        /// </summary>
        private const int TvifState = 0x8;

        /// <summary>
        /// Specifies the item state image
        /// </summary>
        private const int TvisStateImageMask = 0xF000;

        /// <summary>
        /// Treeview first message
        /// </summary>
        private const int TvFirst = 0x1100;

        /// <summary>
        /// Set item message
        /// </summary>
        private const int TvmSetItem = TvFirst + 63;

        /// <summary>
        /// Mouse wheel message
        /// </summary>
        private const int WmMousewheel = 0x020A;

        /// <summary>
        /// Sends a mouse wheel event message to a window
        /// </summary>
        /// <param name="control">Window</param>
        private void SendMouseWheelEvent(IWin32Window? control) 
        {
            // Nothing is sent when no window is given.
            if(control is null)
            {
                return;
            }

            // A TVITEM is filled with the control's own handle as hItem and the state-image bits
            // with state 0, and sent to that window as WM_MOUSEWHEEL with it as lParam.
            TVITEM tvi = default;
            tvi.hItem = control.Handle;
            tvi.mask = TvifState;
            tvi.stateMask = TvisStateImageMask;
            tvi.state = 0;
            SendMessage(control.Handle, WmMousewheel, IntPtr.Zero, ref tvi);
        }

        /// <summary>
        /// Remove checkbox from 
        /// </summary>
        /// <param name="tvw">TreeView</param>
        /// <param name="node">TreeView node</param>
        private void HideCheckBox(TreeView tvw, TreeNode node) 
        {
            // TVM_SETITEM with TVIF_STATE and a mask on the state-image bits sets this node's
            // state image to index 0, which a checkbox TreeView draws as no checkbox; the node's
            // Checked property is not touched.
            TVITEM tvi = default;
            tvi.hItem = node.Handle;
            tvi.mask = TvifState;
            tvi.stateMask = TvisStateImageMask;
            tvi.state = 0;
            // The message goes to the TreeView window, while node.Handle identifies the item; the
            // node must already be in the tree for its handle to exist.
            SendMessage(tvw.Handle, TvmSetItem, IntPtr.Zero, ref tvi);
        }
        #endregion
    }
}

/*
 * Runs world generation from a form. The Generate button checks the seed, paths and name, packs
 * them into a GeneratorInfo and queues Generate on the thread pool. Generate calls
 * WorldGenBridge.Generate and then OnGenerationFinished. WorldGenBridge loads the XML map
 * definition, sets up a WorldGenerator with the seed and callbacks, builds the world and saves it
 * as the map name plus .wld in the output folder. Progress comes back through the static
 * StatusChanged event, which the form moves onto the UI thread. The Generate button stays disabled
 * from queueing until the finish handler enables it again.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using TerrariaWorldGen;
using cope;
using cope.Helper;
using System.Threading;

namespace GenApp
{
    /// <summary>
    /// Carries the inputs of one generation run from the UI thread to the worker; every value is
    /// read from the form before queueing, so the worker does not read the controls.
    /// </summary>
    internal class GeneratorInfo
    {
        public string Name;
        public string MapDefPath;
        /// <summary>
        /// Ends with a path separator after CheckPaths, because the save path is built by plain
        /// string concatenation.
        /// </summary>
        public string OutputDir;

        public int Height;
        public int Width;

        public int Seed;

        public System.Action<System.Exception> FinishCallback;
    }

    /// <summary>
    /// Holds no per-run state apart from the StatusChanged subscribers, which every run shares.
    /// </summary>
    internal static class WorldGenBridge
    {
        /// <summary>
        /// Raised on whichever thread runs Generate, normally a thread-pool thread, so subscribers
        /// must marshal UI updates themselves.
        /// </summary>
        public static event System.Action<string> StatusChanged;

        /// <summary>
        /// Blocks until the world is built and saved; failures surface as exceptions, with open and
        /// save failures wrapped in messages that name the step. The document is loaded and its
        /// root checked before the generator is created, and the seed is set before Load and
        /// Generate are called.
        /// </summary>
        public static void Generate(string mapdef, string name, string output, int width, int height, int seed)
        {
            XmlDocument mapDefDoc = new XmlDocument();
            // Comments and insignificant whitespace nodes are dropped so they never reach the
            // generator.
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreComments = true;
            settings.IgnoreWhitespace = true;

            XmlReader reader = null;
            try
            {
                reader = XmlReader.Create(mapdef, settings);
            }
            catch (System.Exception e)
            {
                if (reader != null)
                    reader.Close();

                throw new System.Exception("Failed to open map definition file!", e);
            }

            try
            {
                mapDefDoc.Load(reader);
                // A file that parses but has another root element is refused here, before any
                // generation work starts.
                if (mapDefDoc.DocumentElement == null || mapDefDoc.DocumentElement.Name != "CopeTerrariaGen")
                    throw new System.Exception("Invalid XML-file! The name of the topmost node must be 'CopeTerrariaGen'.");
            }
            finally
            {
                // Load has copied the whole file into mapDefDoc, so the reader can be closed before
                // generation starts, and also when the file is refused.
                reader.Close(); // close file here, not needed anymore
            }

            // setup generator
            WorldGenerator gen = new WorldGenerator();
            // Generator log lines go to the same LogSystem as the form's own messages.
            gen.LoggingCallback = Program.LogSystem.Send;
            // Status text goes through the private StatusCallback, which forwards it to
            // StatusChanged.
            gen.StatusCallback = StatusCallback;
            gen.SetSeed(seed);

            gen.Load(mapDefDoc.DocumentElement);

            // create map and save
            TerrariaWorld world = gen.Generate(name, width, height);
            // No separator is added here; CheckPaths makes sure output ends with one, so C:\Worlds
            // becomes C:\Worlds\ and the name Isle gives C:\Worlds\Isle.wld.
            string filename = output + name + ".wld";

            try
            {
                world.Save(filename);
            }
            catch (System.Exception e)
            {
                throw new System.Exception("Failed to save map to " + filename, e);
            }

            return;
        }

        private static void StatusCallback(string status)
        {
            // With no subscribers the status is dropped instead of raising a
            // NullReferenceException.
            if (StatusChanged != null)
                StatusChanged(status);
        }
    }

    public partial class MainForm : Form
    {
        public MainForm()
        {
            // Must run first, since the following lines use the controls it creates.
            InitializeComponent();

            // setup output dir
            m_tbxOutputDir.Text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"My Games\Terraria\Worlds");

            // setup status update
            WorldGenBridge.StatusChanged += WorldGenStatusChanged;
        }

        /// <summary>
        /// Called on the generator's worker thread; Invoke runs the label update on the UI thread
        /// and blocks the worker until it is done.
        /// </summary>
        private void WorldGenStatusChanged(string status)
        {
            if (InvokeRequired)
            {
                Invoke(new System.Action(() => { m_labStatus.Text = status; })); // labels cannot be updated from another thread
                return;
            }

            m_labStatus.Text = status;
        }

        private void BtnSelectMapDefClick(object sender, EventArgs e)
        {
            if (m_dlgSelectMapDef.ShowDialog() == DialogResult.OK)
            {
                m_tbxMapDefPath.Text = m_dlgSelectMapDef.FileName;
            }
        }

        private void BtnSelectOutputDirClick(object sender, EventArgs e)
        {
            // Starts the folder dialog from the folder already in the text box.
            m_dlgSelectOutputDir.SelectedPath = m_tbxOutputDir.Text;

            if (m_dlgSelectOutputDir.ShowDialog() == DialogResult.OK)
            {
                m_tbxOutputDir.Text = m_dlgSelectOutputDir.SelectedPath;
            }
        }

        /// <summary>
        /// All validation and control reads happen here on the UI thread; only the prepared
        /// GeneratorInfo is handed to the thread pool.
        /// </summary>
        private void BtnGenerateMapClick(object sender, EventArgs e)
        {
            // check seed
            int seed;
            if (m_chkbxUseCustomSeed.Checked)
            {
                // A value above int.MaxValue, such as 3000000000, fails TryParse and is refused
                // here.
                if (!int.TryParse(m_tbxCustomSeed.Text, out seed))
                {
                    UIHelper.ShowError("Please enter a valid seed. It must be in between " + int.MinValue + " and " + int.MaxValue);
                    return;
                }
            }
            else
            {
                // Only the low 31 bits of Ticks are kept, so the digits-only box can hold the seed.
                // The seed is written back to the box so the same run can be repeated.
                seed = (int)(DateTime.Now.Ticks & int.MaxValue);
                m_tbxCustomSeed.Text = seed.ToString();
            }

            // CheckPaths may create the folder and append a separator, so a copy is passed by ref
            // and the adjusted value goes into GeneratorInfo.
            string outputDir = m_tbxOutputDir.Text;

            // check other paths
            if (!CheckPaths(m_tbxMapDefPath.Text, ref outputDir, m_tbxMapName.Text))
            {
                return;
            }

            // output direcotry can be modified in check function
            GeneratorInfo info = new GeneratorInfo()
            {
                Name = m_tbxMapName.Text,
                MapDefPath = m_tbxMapDefPath.Text,
                OutputDir = outputDir,

                Height = (int)m_nupHeight.Value,
                Width = (int)m_nupWidth.Value,

                Seed = seed,
                FinishCallback = OnGenerationFinished
            };

            Program.LogSystem.Send("Starting map generation from file: " + m_tbxMapDefPath.Text);

            // Disabled before queueing so a second click cannot start another run while one is in
            // progress; OnGenerationFinished enables it again.
            m_btnGenerateMap.Enabled = false;
            ThreadPool.QueueUserWorkItem(new WaitCallback(Generate), info);
        }

        private void Generate(object o)
        {
            GeneratorInfo info = o as GeneratorInfo;

            try
            {
                // Any exception from loading, generating or saving ends the run here and is passed
                // to OnGenerationFinished, so the button is enabled again after a failure too.
                WorldGenBridge.Generate(info.MapDefPath, info.Name, info.OutputDir, info.Width, info.Height, info.Seed);
            }
            catch (System.Exception e)
            {
                OnGenerationFinished(e);
                return;
            }

            OnGenerationFinished(null);
        }

        /// <summary>
        /// ex is null on success; otherwise the failure is logged with GetInfoString and the user
        /// sees a short error pointing to the log file.
        /// </summary>
        private void OnGenerationFinished(System.Exception ex)
        {
            if (InvokeRequired)
            {
                Invoke(new System.Action(() =>
                {
                    m_btnGenerateMap.Enabled = true;
                }));
            }
            else
            {
                m_btnGenerateMap.Enabled = true;
            }

            if (ex != null)
            {
                Program.LogSystem.SendError("Map generation failed");
                Program.LogSystem.Send(ex.GetInfoString());
                UIHelper.ShowError("Map generation failed. See logfile for further information.");
            }
            else
            {
                UIHelper.ShowMessage("Success", "Map generation completed!");
            }
        }


        private void ChkbxUseCustomSeedCheckedChanged(object sender, EventArgs e)
        {
            // The seed box can be edited only while the custom seed option is checked; an
            // automatic seed is still written into it.
            m_tbxCustomSeed.Enabled = m_chkbxUseCustomSeed.Checked;
        }

        /// <summary>
        /// Shows an error and returns false at the first failing check; only when all checks pass
        /// does it create a missing output folder and append a backslash unless output already ends
        /// in \ or /.
        /// </summary>
        private static bool CheckPaths(string mapDef, ref string output, string mapName)
        {
            // check def file
            if (string.IsNullOrWhiteSpace(mapDef) || !File.Exists(mapDef))
            {
                UIHelper.ShowError("Please specify a valid map definition file!");
                return false;
            }

            // check output dir
            if (string.IsNullOrWhiteSpace(output) || output.Contains(CharType.IsPath))
            {
                UIHelper.ShowError("Please specify a valid output directory!");
                return false;
            }

            // check map name
            if (string.IsNullOrWhiteSpace(mapName) || !mapName.All(c => CharTypeChecker.IsCharOfType(c, CharType.IsAlpha) && !CharTypeChecker.IsCharOfType(c, CharType.IsUnicode)))
            {
                // Each character must be IsAlpha and not IsUnicode according to CharTypeChecker;
                // one failing character refuses the whole name.
                UIHelper.ShowError("Please specify a valid map name. Remember that only ASCII characters are valid.");
                return false;
            }

            // change path if necessary
            if (!Directory.Exists(output))
                Directory.CreateDirectory(output);

            // Without this, C:\Worlds plus the name Isle would save as C:\WorldsIsle.wld, beside
            // the folder rather than inside it.
            if (!output.EndsWithAny('\\', '/'))
                output += '\\';

            return true;
        }
    }
}

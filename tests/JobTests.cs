/*
 * Runs the guide end to end through Host.Run: each test writes a script of host commands, most
 * often starting from Host.Started with the init param ResourceZIP=ProjectResources.zip, and
 * checks the element trees that each show prints. Shows splits that output so that shows[i] is the
 * i-th show of the script, in order. Tests of install and download run several processes in turn
 * on one store from Host.NewStore, so each run sees the files the earlier ones left. Runs passed
 * offline true have no network, which is how the installed copy is tested.
 */
namespace WordTransitionHelper.Tests
{
    using System.IO;
    using System.Linq;
    using Xunit;

    /// <summary>
    /// The jobs of the guide, each started as a user starts it; each show's output is split off by its first line.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Splits on the root's own line and drops the first piece, which is whatever was printed
        /// before the first show. For example, "x\nLoadingPresenter\nA\nLoadingPresenter\nB" gives
        /// ["A\n", "B"].
        /// </summary>
        private static string[] Shows(string output)
        {
            return output.Split("LoadingPresenter\n").Skip(1).ToArray();
        }

        [Fact]
        public void StartShowsProgressThenTheLoadingScreen()
        {
            // At 1000 ms the progress screen is checked, and at 3500 ms in all (the same first
            // wait as Host.Started) the loading screen, with its texts and tooltips.
            string[] shows = Shows(Host.Run("wait 1000\nshow\nwait 2500\nshow\n", "ResourceZIP=ProjectResources.zip"));
            Assert.Contains("percentageText \"100%\"", shows[0]);
            Assert.Contains("tbAppTitle \"Microsoft® Word 2010 Interactive Guide\"", shows[1]);
            Assert.Contains("welcomeText \"Welcome\"", shows[1]);
            Assert.Contains("infoText \"Find your Word 2003 commands in Word 2010.\"", shows[1]);
            Assert.Contains("tbCopyright \"© 2010 Microsoft Corporation. All rights reserved.\"", shows[1]);
            Assert.Contains("btnInstall \"Install\" (tooltip \"Install the guide to use it offline.\")", shows[1]);
            Assert.Contains("btnReference \"Reference\" (tooltip \"Open the command reference.\")", shows[1]);
            Assert.Contains("btnClose \"Close\" (tooltip \"Close the guide.\")", shows[1]);
            Assert.Contains("StartTB \"Start\"", shows[1]);
        }

        [Fact]
        public void StartButtonFadesIntoTheGuide()
        {
            // After Host.Started the welcome screen has faded out, so welcomeText must be gone and
            // the 2003 menus must be present.
            string show = Shows(Host.Run(Host.Started + "show\n", "ResourceZIP=ProjectResources.zip"))[0];
            Assert.DoesNotContain("welcomeText", show);
            Assert.Contains("FlipPresenter", show);
            Assert.Contains("Word2003Control MenuCtrl", show);
            Assert.Contains("Button FileMenu \"File\"", show);
            Assert.Contains("Button StdPrint \"Print\"", show);
            Assert.Contains("Button FmtBold \"Bold\"", show);
            Assert.Contains("tbHowToUse \"Point to a command", show);
        }

        [Fact]
        public void HoverShowsTheWord2010PlaceAndLeavingClearsIt()
        {
            // Bold runs print between asterisks, so "*File* tab, *New*" means both names are bold.
            // Hovering tbHowToUse, which is not a command, must leave PathText empty.
            string[] shows = Shows(Host.Run(Host.Started + "click FileMenu\nhover FileNew\nshow\nhover StdPrint\nshow\nhover tbHowToUse\nshow\n", "ResourceZIP=ProjectResources.zip"));
            Assert.Contains("PathText \"*File* tab, *New*\"", shows[0]);
            Assert.Contains("PathText \"*File* tab, *Print*\"", shows[1]);
            Assert.Contains("PathText \"\"", shows[2]);
        }

        [Fact]
        public void ClickFlipsToTheRibbonAndPlaysTheSequence()
        {
            // The 5500 ms wait lets the sequence finish: the menu control is gone and the ribbon
            // shows the Picture button, not the Home tab's Clipboard group.
            string show = Shows(Host.Run(Host.Started + "click InsertMenu\nclick InsertPicture\nwait 5500\nshow\n", "ResourceZIP=ProjectResources.zip"))[0];
            Assert.DoesNotContain("MenuCtrl", show);
            Assert.Contains("RibbonButton PictureButton \"Picture\"", show);
            Assert.DoesNotContain("ClipboardGroup", show);
            Assert.Contains("tb2003Cmd \"Insert > Picture\"", show);
            Assert.Contains("tb2010Cmd \"Insert tab, Illustrations group, Picture\"", show);
            Assert.Contains("TryAnother \"Try another command\"", show);
        }

        [Fact]
        public void BackstageCommandsAnimateInTheirPages()
        {
            // Each entry is the text after "click "; an entry with a newline opens a menu and then
            // clicks its item. StdEmail adds 2000 ms to the 6000 ms that every entry gets.
            string[] commands = { "FileMenu\nclick FileNew", "FileMenu\nclick FileProperties", "FileMenu\nclick FileRecentFiles", "ToolsMenu\nclick ToolsOptions", "HelpMenu\nclick HelpWordHelp", "StdPrint", "StdEmail\nwait 2000" };
            // For each command: click, wait 6000, show, Try another, wait 1500. A final FmtBold
            // adds an eighth show, shows[7].
            string input = Host.Started + string.Concat(commands.Select(c => "click " + c + "\nwait 6000\nshow\nclick TryAnother\nwait 1500\n")) + "click FmtBold\nwait 1500\nshow\n";
            string[] shows = Shows(Host.Run(input, "ResourceZIP=ProjectResources.zip"));
            // Two expected lines per command, in order: pages[2 * i] and pages[2 * i + 1]. For i =
            // 3 (ToolsOptions) they are the Options page and "TextBlock  \"New Group\"", with two
            // spaces because that TextBlock has no name.
            string[] pages =
            {
                "Project2010BackstageNewCtrl", "TemplateTitle \"Available Templates\"", "Project2010BackstageInfoCtrl", "InfoTitle \"Information about Document1\"",
                "Project2010BackstageRecentCtrl", "RecentTitle \"Recent Documents\"", "Project2010BackstageOptionsCtrl", "TextBlock  \"New Group\"",
                "Project2010BackstageHelpCtrl", "HelpTitle \"Support\"", "Project2010BackstagePrintCtrl", "PrintTitle \"Print\"",
                "Project2010BackstageShareEMailCtrl", "EMailTitle \"Send Using E-mail\""
            };
            // None of these pages may show a ribbon group, since the backstage replaces the
            // ribbon.
            for (int i = 0; i < commands.Length; i++)
            {
                Assert.Contains("Word2010Backstage Project2010BackstageCtrl", shows[i]);
                Assert.Contains(pages[2 * i], shows[i]);
                Assert.Contains(pages[(2 * i) + 1], shows[i]);
                Assert.DoesNotContain("RibbonGroup", shows[i]);
            }

            // shows[6] is the e-mail page, which must also carry the "Send" title.
            Assert.Contains("SaveTitle \"Send\"", shows[6]);
            // After the last Try another, FmtBold must bring back the ribbon with the Home tab's
            // Clipboard group.
            Assert.Contains("RibbonGroup ClipboardGroup", shows[7]);
        }

        [Fact]
        public void TryAnotherCommandOrAClickFlipsBack()
        {
            // Three ways back to the menus, each after a played command: the Try another button, a
            // click on ClickRect, and a click on PathText.
            string input = Host.Started + "click StdPrint\nwait 6000\nclick TryAnother\nwait 1500\nshow\n"
                + "click FmtBold\nwait 5000\nclick ClickRect\nwait 1500\nshow\nclick FmtBold\nwait 5000\nclick PathText\nwait 1500\nshow\n";
            foreach (string show in Shows(Host.Run(input, "ResourceZIP=ProjectResources.zip")))
            {
                // Each of the three shows must have the 2003 menus back, with no ribbon, backstage
                // or Try another button left.
                Assert.Contains("Word2003Control MenuCtrl", show);
                Assert.DoesNotContain("RibbonCtrl2010", show);
                Assert.DoesNotContain("Backstage", show);
                Assert.DoesNotContain("TryAnother", show);
            }
        }

        [Fact]
        public void ACommandWithNoStepsFallsBackToTheHomeTab()
        {
            // Help > About has no steps of its own, so after the flip the Home tab and its
            // Clipboard group are expected.
            string show = Shows(Host.Run(Host.Started + "click HelpMenu\nclick HelpAbout\nwait 3000\nshow\n", "ResourceZIP=ProjectResources.zip"))[0];
            Assert.Contains("RibbonTab TaskTab \"Home\"", show);
            Assert.Contains("RibbonGroup ClipboardGroup", show);
            Assert.Contains("tb2003Cmd \"Help > About Microsoft Office Word\"", show);
            Assert.Contains("TryAnother \"Try another command\"", show);
        }

        [Fact]
        public void InstallCopiesTheResourcesAndUninstallRemovesThem()
        {
            string store = Host.NewStore();
            // The first run installs in the browser; exactly one copy of the ZIP must then be in
            // the store.
            Host.Run(store, "wait 3500\nclick btnInstall\n", false, "ResourceZIP=ProjectResources.zip");
            Assert.Single(Directory.GetFiles(store, "ProjectResources.zip", SearchOption.AllDirectories));
            // This run is offline, out of the browser and without init params. The button now
            // reads Uninstall, there is no Close button, and a second Install gives a message.
            string output = Host.Run(store, "wait 3500\nshow\nclick btnInstall\n", true, "--oob");
            Assert.Contains("btnInstall \"Uninstall\" (tooltip \"To uninstall, right-click the guide and remove it.\")", output);
            Assert.DoesNotContain("btnClose", output);
            Assert.Contains("message: The guide is already installed.", output);
            // Marked installed but started in the browser: Close is back, and the uninstall
            // command must delete the stored ZIP.
            output = Host.Run(store, "wait 3500\nshow\nuninstall\n", false, "--installed", "ResourceZIP=ProjectResources.zip");
            Assert.Contains("btnInstall \"Uninstall\"", output);
            Assert.Contains("btnClose \"Close\"", output);
            Assert.Empty(Directory.GetFiles(store, "ProjectResources.zip", SearchOption.AllDirectories));
        }

        [Fact]
        public void OutOfBrowserWithNoNetworkReadsTheInstalledCopy()
        {
            string store = Host.NewStore();
            Host.Run(store, "wait 3500\nclick btnInstall\n", false, "ResourceZIP=ProjectResources.zip");
            // Out of the browser, with no network and no ResourceZIP, the guide must still reach
            // its menus from the copy installed in the store.
            string show = Shows(Host.Run(store, Host.Started + "show\n", true, "--oob"))[0];
            Assert.Contains("Button FileMenu \"File\"", show);
        }

        [Fact]
        public void AResourceZIPBesideTheXAPIsDownloadedAndRemembered()
        {
            string store = Host.NewStore();
            string site = Host.NewStore();
            // The ZIP is placed in the same folder as the source URI's app.xap, under the name
            // that ResourceZIP gives.
            File.Copy(Path.Combine(System.AppContext.BaseDirectory, "ProjectResources.zip"), Path.Combine(site, "Remote.zip"));
            string source = new System.Uri(Path.Combine(site, "app.xap")).AbsoluteUri;
            Assert.Contains("welcomeText \"Welcome\"", Host.Run(store, "wait 3500\nshow\n", false, "--source", source, "ResourceZIP=Remote.zip"));
            // The second run passes no ResourceZIP, so the welcome screen can only come from what
            // the first run kept in the shared store.
            Assert.Contains("welcomeText \"Welcome\"", Host.Run(store, "wait 3500\nshow\n", false, "--source", source));
        }

        [Fact]
        public void AStartWithNoResourcesReportsTheErrorToThePage()
        {
            // With no init params there are no resources. The error must be passed to the page,
            // and "stopped:", which the host prints when an exception ends its loop, must not
            // appear.
            string output = Host.Run("wait 500\nshow\n");
            Assert.Contains("page: throw new Error(\"Unhandled Error in Silverlight Application", output);
            Assert.DoesNotContain("stopped:", output);
        }

        [Fact]
        public void CloseAndReferenceAskThePage()
        {
            // The host prints "page:" and "navigate:" lines for what the guide asks of the page
            // and the browser.
            string output = Host.Run(Host.Started + "click btnClose\nclick btnReference\n", "ResourceZIP=ProjectResources.zip");
            Assert.Contains("page: CloseWindow()", output);
            Assert.Contains("navigate: http://office.microsoft.com/ _blank", output);
        }
    }
}

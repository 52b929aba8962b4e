using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The paged list (NGUI_contentBase1) that the windows' grids derive from, through the jewel mine's
    /// pass-level reward window: its template page is copied per page of data, each cell shows the item of
    /// its index, one page shows at a time and the arrows stop at both ends.
    /// </summary>
    public class PagingTests : IDisposable
    {
        const int CellsPerPage = 4;
        readonly string dataFolder = Path.Combine(Path.GetTempPath(), "pvz-tests-" + Guid.NewGuid().ToString("N"));
        readonly UnityPlayer.Player player = new UnityPlayer.Player();
        readonly JewelMinePassLevelWindow window;

        public PagingTests()
        {
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA", dataFolder);
            Environment.SetEnvironmentVariable("UNITY_WWW_HOST", "127.0.0.1:9"); // no game server: no network
            PlayerLoop.Reset();
            player.Start();
            window = BuildWindow();
        }

        public void Dispose()
        {
            player.Dispose();
            Environment.SetEnvironmentVariable("UNITY_WWW_HOST", null);
            if (Directory.Exists(dataFolder))
            {
                Directory.Delete(dataFolder, true);
            }
        }

        /// <summary>The window as its prefab holds it: AwardContent with a template Page of cells (icon, Label, Num).</summary>
        static JewelMinePassLevelWindow BuildWindow()
        {
            GameObject root = new GameObject("JewelMinePassLevelWindow", typeof(UIPanel));
            root.transform.parent = GameObject.Find("/NGUI_manager/GameCamera/UIScaleRoot").transform;
            GameObject content = Child(root, "AwardContent");
            GameObject page = Child(content, "Page");
            for (int i = 0; i < CellsPerPage; i++)
            {
                GameObject cell = Child(page, "Cell" + i, typeof(NGUI_buttonBase));
                Child(cell, "Icon", typeof(UITexture));
                Child(cell, "Label", typeof(UILabel));
                Child(cell, "Num", typeof(UILabel));
            }
            GameObject one = Child(root, "OneNumberRoot");
            Child(one, "Number1", typeof(UISprite));
            GameObject two = Child(root, "TwoNumberRoot");
            Child(two, "Number1", typeof(UISprite));
            Child(two, "Number2", typeof(UISprite));

            JewelMinePassLevelWindow window = root.AddComponent<JewelMinePassLevelWindow>();
            JewelMinePassLevelRewardContent list = content.AddComponent<JewelMinePassLevelRewardContent>();
            list.fatherWindow = window;
            list.pageTemplate = page;
            window.AwardContent = list;
            window.OneNumberRoot = one;
            window.TwoNumberRoot = two;
            return window;
        }

        static GameObject Child(GameObject parent, string name, params Type[] components)
        {
            GameObject child = new GameObject(name, components);
            child.transform.parent = parent.transform;
            return child;
        }

        /// <summary>Rewards whose amounts are 100 + their index, so a cell's "x1NN" names the index it was given.</summary>
        void OpenWithRewards(int count)
        {
            List<RewardToolInfo> rewards = Enumerable.Range(0, count).Select(i => new RewardToolInfo(1, 100 + i)).ToList();
            window.SetAwardInfo(3, rewards);
            player.Settle();
        }

        List<GameObject> Pages()
        {
            return window.AwardContent.pageList;
        }

        /// <summary>What each page shows: "-" for a hidden page, else its active cells' numbers.</summary>
        string Shown()
        {
            return string.Join(" | ", Pages().Select(page => !page.activeInHierarchy ? "-" : string.Join(",",
                Enumerable.Range(0, page.transform.childCount).Select(j => page.transform.GetChild(j).gameObject)
                    .Where(cell => cell.activeSelf).Select(cell => cell.transform.Find("Num").GetComponent<UILabel>().text))));
        }

        [Fact]
        public void FewerRewardsThanCellsFillOnePageThatTheArrowsDoNotLeave()
        {
            OpenWithRewards(3);
            Assert.Equal("x100,x101,x102", Shown());
            window.AwardContent.moveDown();
            window.AwardContent.moveUp();
            window.AwardContent.moveUp();
            Assert.Equal("x100,x101,x102", Shown());
        }

        [Fact]
        public void ManyRewardsAreCopiedIntoPagesShownOneAtATimeAndTheArrowsStopAtTheEnds()
        {
            OpenWithRewards(10);
            Assert.Equal(3, Pages().Count);
            Assert.All(Pages(), page => Assert.Same(window.AwardContent.transform, page.transform.parent));
            Assert.Equal("x100,x101,x102,x103 | - | -", Shown());

            window.AwardContent.moveDown();
            Assert.Equal("- | x104,x105,x106,x107 | -", Shown());
            window.AwardContent.moveDown();
            window.AwardContent.moveDown();
            Assert.Equal("- | - | x108,x109", Shown());
            window.AwardContent.moveUp();
            Assert.Equal("- | x104,x105,x106,x107 | -", Shown());

            window.AwardContent.hideAllButton();
            Assert.Equal("- | - | -", Shown());
            window.AwardContent.showAllButton();
            Assert.Equal("- | x104,x105,x106,x107 | -", Shown());
        }

        [Fact]
        public void RefillingAsTheTabsDoDropsTheCopiedPagesAndStartsAgainOnTheFirst()
        {
            OpenWithRewards(10);
            NGUI_contentBase1 list = window.AwardContent;
            list.moveDown();
            list.moveDown();

            // the warehouse's and the gem window's tabs refill their list this way
            list.InitPageList();
            list.loaded = false;
            list.init(6);
            list.updateAllIndex(6);
            player.Settle();

            Assert.Equal("x100,x101,x102,x103 | -", Shown());
            Assert.Equal(2, list.transform.childCount);
            list.moveDown();
            Assert.Equal("- | x104,x105", Shown());
        }
    }
}

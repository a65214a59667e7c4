using System.Collections.Generic;
using SNSHelper.Setting.Entity;
using SNSHelper.Setting.Provider;
using Xunit;

namespace SNSHelper.Tests
{
    public class ActionAndAnswerProviderTests
    {
        [Fact]
        public void TrueManActionsStartBuiltInAndReloadFromTheSavedFile()
        {
            SettingFiles.Write(TrueManActionProvider.TrueManActionFileName, null);

            Assert.Equal(5, TrueManActionProvider.TrueManActions.Count);
            TrueManAction tita = TrueManActionProvider.GetTrueManActionByID(6);
            Assert.Equal("tita", tita.ActionName);
            Assert.False(tita.IsCare);
            Assert.True(TrueManActionProvider.GetTrueManActionByID(1).IsCare);
            Assert.Equal("好", TrueManActionProvider.GetTrueManActionByID(13).ActionType);
            Assert.Null(TrueManActionProvider.GetTrueManActionByID(99));

            TrueManActionProvider.TrueManActions.Add(new TrueManAction { ActionId = 99, ActionName = "hug", IsCare = true });
            Assert.True(TrueManActionProvider.SaveTrueManActions(TrueManActionProvider.TrueManActions));
            TrueManActionProvider.TrueManActions = null;

            Assert.Equal(6, TrueManActionProvider.TrueManActions.Count);
            Assert.Equal("hug", TrueManActionProvider.GetTrueManActionByID(99).ActionName);
            Assert.True(TrueManActionProvider.GetTrueManActionByID(99).IsCare);
            SettingFiles.Write(TrueManActionProvider.TrueManActionFileName, null);
        }

        [Fact]
        public void WallAnswersReadSetAndSaveAsQidAnswerPairs()
        {
            SettingFiles.Write(WallQAProvider.WallQAFileName, @"<?xml version=""1.0"" encoding=""utf-8""?>
<WallQAs><WallQA><UID>1002</UID><QA>3,2</QA><QA>bad</QA><QA>15,7</QA></WallQA><WallQA><UID></UID><QA>1,1</QA></WallQA></WallQAs>");

            Assert.Single(WallQAProvider.WallQAs);
            Assert.Equal(2, WallQAProvider.GetAnswer("1002", 3));
            Assert.Equal(7, WallQAProvider.GetAnswer("1002", 15));
            Assert.Equal(-1, WallQAProvider.GetAnswer("1002", 4));
            Assert.Equal(-1, WallQAProvider.GetAnswer("1003", 3));

            WallQAProvider.SetAnswer("1002", 3, 5);
            WallQAProvider.SetAnswer("1003", 1, 4);
            Assert.True(WallQAProvider.SaveWallQAs(WallQAProvider.WallQAs));
            WallQAProvider.WallQAs = null;

            Assert.Equal(5, WallQAProvider.GetAnswer("1002", 3));
            Assert.Equal(4, WallQAProvider.GetAnswer("1003", 1));
            SettingFiles.Write(WallQAProvider.WallQAFileName, null);
        }
    }
}

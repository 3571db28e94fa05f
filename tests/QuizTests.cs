/*
 * Plays one battle per hero and checks that each skill question draws on the kana tables of the
 * topic's GoJyuOn component. After entering at difficulty 3, the test swaps in the wanted hero
 * when another one is fighting and then uses the first skill. For each of three questions it
 * checks the right option, found by isCode, against the highlighted prompt by that hero's rule,
 * then clicks it.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Each hero's quiz comes from its own bank, and the button that isCode names is right.</summary>
public class QuizTests : Battle
{
    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void EachHeroAsksFromItsBank(int hero)
    {
        Enter(3);
        PlayerPrefs.SetInt("ADWatch", 35);
        Click("Battel_Monster");
        Assert.True(Turn());
        if (BT.m_Player.isFight_Hero.Number_Player != hero + 1)
        {
            Click("Option_1_Change");
            Click("Change_Btn" + hero);
            Assert.True(Turn());
        }
        // A large HP keeps the monster up through all three questions.
        BT.m_Monster.HP = 5000;
        Click("Option_1_Skill");
        Click("Skill_Btn1");
        _08_Topic topic = BT.Topic;
        GoJyuOn kana = topic.GetComponent<GoJyuOn>();
        for (int question = 0; question < 3; question++)
        {
            Assert.True(Until(() => topic.isStart, 10f));
            string right = topic.isTest_Option[topic.isCode].AnsEnter_Text.text;
            // The prompt is the text inside this color tag; Groups[1] is empty if the tag is
            // missing.
            Match shown = Regex.Match(topic.isTest_Topic.text, "<color=#51FFB7FF>(.*?)</color>");
            switch (hero + 1)
            {
                case 4:
                    // Row starts in the kana table: row gives the last start at or below the
                    // kana's index, so index 7 falls in row 1 (start 5), and prompt and answer
                    // must share a row.
                    int[] rows = { 0, 5, 10, 15, 20, 25, 30, 38, 43 };
                    Func<string, int> row = k => Array.FindLastIndex(rows, start => start <= Index(kana, k));
                    Assert.Equal(row(shown.Groups[1].Value), row(right));
                    Assert.True(topic.isTest_Father[2].activeSelf);
                    break;
                case 5:
                    Assert.Equal(Index(kana, shown.Groups[1].Value), Index(kana, right));
                    // Same table index but a different string means the answer is the same kana in
                    // the other script.
                    Assert.NotEqual(shown.Groups[1].Value, right);
                    Assert.Equal(2, Array.FindAll(topic.isTest_Option, a => a.gameObject.activeInHierarchy && a.isBtn.interactable).Length);
                    break;
                default:
                    int answer = topic.QuestionBank.isAns;
                    Assert.Contains(right, new[] { kana.Hiragana[answer], kana.Katakana[answer], kana.Romaji[answer] });
                    if (hero == 2) Assert.Equal("Meow/GoJyuOn/" + (answer + 1), GameObject.Find("Voice").GetComponent<AudioSource>().played.name);
                    if (hero < 2) Assert.Contains(shown.Groups[1].Value, new[] { kana.Hiragana[answer], kana.Katakana[answer], kana.Romaji[answer] });
                    break;
            }
            Click("Answer" + topic.isCode);
        }
        Assert.Equal(3, topic.Scoreboard.Correct_Answer);
    }

    static int Index(GoJyuOn kana, string k)
    {
        int i = Array.IndexOf(kana.Hiragana, k);
        // Falls back to Katakana, giving -1 when the kana is in neither table.
        return i >= 0 ? i : Array.IndexOf(kana.Katakana, k);
    }
}

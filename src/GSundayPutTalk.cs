/*
 * Schedules one talk for each unmarked slot among six weekly Sunday slots, and keeps the slot
 * marks and the last scheduled Sunday as XML in PlayerPrefs between calls to Check.
 */
using System;

public static class GSundayPutTalk
{
    private const string cSaveKey = "SundayPutTalk";

    private const int cMaxPutTalkCount = 6;

    public static void Check()
    {
        TSundayPutTalkDataType aData = XmlSaveLoad<TSundayPutTalkDataType>.LoadXmlFromPlayerPrefs(cSaveKey);
        // 前回いつ最後にログインしたか。
        DateTime aNow = DateTime.Now;
        aNow = new DateTime(aNow.Year,aNow.Month, aNow.Day, 10,0,0);

        // 前回までにログインに何週間分かかったか
        var aWeek = (aNow.Subtract(aData.LastSunday).TotalDays+7.0)/ 7.0;

        // スタンド配置しなかったのを記録する
        for (int aCount = (int)Math.Min(aWeek,cMaxPutTalkCount),i=0; i<aCount; ++i) {
            // The loop runs min(weeks, 6) times, with weeks truncated. A saved Sunday 3 days ahead
            // gives (-3+7)/7 = 0.57, so the loop does not run; 8 days past gives 2.14, so slots 5
            // then 4 are passed false.
            GMark.Is(ref aData.DataMark, (cMaxPutTalkCount-1) - i, false);
        }

        // 本日の日曜日の更新にいつか
        aNow = aNow.AddDays(7 - (int)aNow.DayOfWeek);

        // 現在からあと何秒か
        var aSeconds = aNow.Subtract(DateTime.Now).TotalSeconds;

        // スタンド配置
        for (int i=0; i<cMaxPutTalkCount; ++i) {

            if( GMark.Is(aData.DataMark,i) == false)
            {
                // The first slot fires at the next Sunday 10:00, each later slot 604800 seconds
                // (one week) after it. A Sunday counts a full week ahead because its DayOfWeek is
                // 0.
                var aTime = aSeconds + i * 604800; // 1週間導き足す

                GPutTalk.Add((int)aTime,"Sunday PutTalk","BTN TEST");
                GMark.Is(ref aData.DataMark,i,true);
            }
        }

        aData.LastSunday = aNow;

        XmlSaveLoad<TSundayPutTalkDataType>.SaveXMLToPlayerPrefs(aData, cSaveKey);
    }
}

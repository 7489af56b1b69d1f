using System.Collections.Generic;
using Schemata;
using Xunit;

public class ChartTests
{
    [Fact]
    public void DataExtractReadsChartFromResources()
    {
        GlobalData.max_swipe = 0;
        GlobalData.g_Filename = "BarcarolleMeta";
        GlobalData.DataExtract();

        List<List<Note>> lanes = null;
        GlobalData.GetDataList(ref lanes);
        Assert.Equal(20f, GlobalData.GetAudioDuration());
        Assert.Equal(0.1f, GlobalData.GetBarNormDuration());
        Assert.Equal(8, GlobalData.g_TotalNotes);
        Assert.Equal(new[] { 1, 1, 1, 2, 1, 1, 1 }, lanes.ConvertAll(l => l.Count));
        Note beat = lanes[3][0];
        Assert.Equal(AUDIO_TRACK.e_TRACK4, beat.mAT);
        Assert.Equal(0.3f, beat.mStartTime);
        Assert.Equal(0.3125f, beat.mEndTime);
        Assert.Equal(0.3f - 0.1f, beat.mSpawnTime);
        Assert.True(beat.isBitNote);
        Assert.Equal(-1, beat.mSwipeID);
        Assert.Equal(BRUSH.e_ONEHALF, lanes[6][0].mBrushType);
        Assert.Equal(0, lanes[2][0].mSwipeID);
        Assert.Equal(1, GlobalData.max_swipe);
    }
}

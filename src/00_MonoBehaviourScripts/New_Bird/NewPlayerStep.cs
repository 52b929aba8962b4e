public class GuideStep
{
    public NewPlayerStep stepNo;
    public bool isBegin;
    public bool isEnd;
    public bool isExistTypeWriter;
   
    public GuideStep()
    {
        stepNo = NewPlayerStep.MainWinW1;
        isBegin = false;
        isEnd = false;
        isExistTypeWriter = false;
    }
}

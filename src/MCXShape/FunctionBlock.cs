/*
 * Hands out sequential entry numbers within numbered function blocks. It moves to the next block
 * when the current one fills, or when SetNewFB forces a new block.
 */
namespace MCXShape
{
  public class FunctionBlock
  {
    int iDefault_FB_Entry = 200;     //how many entry for each function block by default.
    int iFunctionBlock = 1;          //Function Block
    int ilonWorksEntryFB = 1;        //number of entry in the function block.

    public int GetDefaultFB_Entry() { return iDefault_FB_Entry; }

    public int GetFB() 
    { return iFunctionBlock; }

    public int GetLonEntryFB()
    {return ilonWorksEntryFB;}

    public int GetNewLonEntryFB()
    {
      // Returns the current number, then advances. After 199 is returned the counter reaches 200,
      // so the block number grows by one and entries restart at 1, which gives entries 1 to 199
      // per block.
      int res = ilonWorksEntryFB;
      ilonWorksEntryFB++;
      if (ilonWorksEntryFB >= iDefault_FB_Entry)
      {
        iFunctionBlock++;
        ilonWorksEntryFB = 1;
      }

      return res;
    }

    /*Force a brand new Function Block. */
    public void SetNewFB()
    {
      iFunctionBlock++;
      ilonWorksEntryFB = 1;
    }

  }
}

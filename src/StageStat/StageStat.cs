/*
 * Holds stage constants: seven Bg indices 0 to 6, with MaxNum as their count; one static stage
 * state value read and written through a getter and setter; and three SelectMode codes, 1 to 3.
 */
using UnityEngine;

namespace StageStat
{
  public class Stage
  {
    public const int Bg01 = 0;
    public const int Bg02 = 1;
    public const int Bg03 = 2;
    public const int Bg04 = 3;
    public const int Bg05 = 4;
    public const int Bg06 = 5;
    public const int Bg07 = 6;

    public const int MaxNum = 7;

    /// <summary>
    /// Static, so every caller shares this single value until it is set again.
    /// </summary>
    private static int stage_state;

    public static void SetStageState(int arg_stage_state)
    {
      stage_state = arg_stage_state;
    }

    public static int GetStageState()
    {
      return (stage_state);
    }

  }

  public class SelectMode
  {
    public const int Multiple = 1;
    public const int Single = 2;
    public const int Switch = 3;
  }
}

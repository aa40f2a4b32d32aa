/*
 * Enumerates eight values: seven named frequency bands and a Decibal entry.
 */
namespace AudioVisualizer
{
   public enum FrequencyRange
   {
      SubBase,
      Bass,
      LowMidrange,
      Midrange,
      UpperMidrange,
      High,
      VeryHigh,
      Decibal,
   }
}

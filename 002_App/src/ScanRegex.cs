[System.CodeDom.Compiler.GeneratedCode("System.Text.RegularExpressions.Generator","9.0.12.47515")]
[System.Runtime.CompilerServices.SkipLocalsInit]
internal sealed partial class ScanRegex:System.Text.RegularExpressions.Regex
{
  private ScanRegex()
  {
    pattern=ResourceStrings.tds(115028056);
    roptions=System.Text.RegularExpressions.RegexOptions.None;
    System.Text.RegularExpressions.Regex.ValidateMatchTimeout(RegexRuntimeConfig.MatchTimeout);
    internalMatchTimeout=RegexRuntimeConfig.MatchTimeout;
    factory=new ScanRegex.ScanRunnerFactory();
    capsize=4;
  }

  internal static readonly ScanRegex Instance=new ScanRegex();

  private sealed partial class ScanRunnerFactory:System.Text.RegularExpressions.RegexRunnerFactory
  {
    protected override System.Text.RegularExpressions.RegexRunner CreateInstance()
    {
      return new ScanRunnerFactory.ScanRunner();
    }

    internal sealed partial class ScanRunner:System.Text.RegularExpressions.RegexRunner
    {
      protected override void Scan(System.ReadOnlySpan<char> text)
      {
        while(TryFindNextPossibleStartingPosition(text)&&!TryMatchAtCurrentPosition(text))
          if(runtextpos==text.Length)
            break;
          else
          {
            runtextpos++;
            if(RegexRuntimeConfig.HasTimeout)
            {
              CheckTimeout();
            }
          }
      }

    }

  }

}

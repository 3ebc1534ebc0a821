namespace BaseLibrary {
  using System;

  public static class OnError {
    /// <summary>
    /// Runs the action and swallows what it throws, so the step after it still runs.
    /// </summary>
    public static void ResumeNext(Action action) {
      try {
        action();
      } catch {
        // Ignored on purpose: the caller goes on with its next step.
      }
    }
  }
}

/*
 * Declares Result, the interface for operation results that expose a Status.
 */
namespace Com.Google.Android.Gms.Common.Api {

  /**
   * The result of an operation.
   */
  public interface Result {
    Status getStatus();
  }
}

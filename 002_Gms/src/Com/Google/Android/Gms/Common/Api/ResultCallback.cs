namespace Com.Google.Android.Gms.Common.Api {

  /**
   * An interface for listeners that will be invoked when a the status of an operation becomes known.
   * The operation can succeed, fail, or be cancelled.
   */
  public interface ResultCallback<R> where R : Result {

    /**
     * Called when a the status of an end result is known. The operation succeeded if the Status is
     * successful (i.e. it has a SUCCESS status code). The operation failed if it has any other status
     * code.
     *
     * @param result The result of the operation.
     */
    void onResult(R result);
  }
}

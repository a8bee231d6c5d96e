namespace Com.Google.Android.Gms.Games.Stats {

  /**
   * Stats data for the individual player
   */
  public interface PlayerStats {
    /**
     * Returns the player's average session length in minutes.
     *
     * @return The player's average session length in minutes.
     */
    float getAverageSessionLength();

    /**
     * Returns the probability that the player will no log into the game in the next 28 days
     *
     * @return The probability that the player will not log into the game in the next 28 days.
     */
    float getChurnProbability();

    /**
     * Returns the number of days (up to 28 days; 0 if currently playing) since the player's last
     * session.
     *
     * @return The number of days (up to 28 days) since the player's last session.
     */
    int getDaysSinceLastPlayed();

    /**
     * Returns the number of distinct IAP purchases the player has ever made.
     *
     * @return The number of distinct IAP purchases the player has ever made.
     */
    int getNumberOfPurchases();

    /**
     * Returns the user's number of sessions in the last 28 days;
     *
     * @return The user's number of sessions in the last 28 days.
     */
    int getNumberOfSessions();

    /**
     * Returns the ratio of the player's average session length in the last 28 days vs. that of other
     * players of the game (1 = average, 2 = twice the average, etc.).
     *
     * @return The ratio of the player's average session length in the last 28 days vs. that of other
     * players of the game.
     */
    float getSessionPercentile();

    /**
     * Returns the player's lifetime spend vs. that of other players of the game (1 = average, 2 = top
     * 1/2, 3 = top 1/3, etc.). For example, if spend percentile is 20, the player/customer has spent
     * more than 80% of the other players/customers who have played this particular game.
     *
     * @return The player's lifetime spend vs. that of other players of the game.
     */
    float getSpendPercentile();

    /**
     * Returns the probability that the player will never make a purchase in your game.
     *
     * @return The probability that the player will never make a purchase in your game.
     */
    float getSpendProbability();

    /**
     * Returns the probability that the player will be a high spender in the next 28 days. High
     * spender is defined by the game, but is likely to be very high.
     *
     * @return The probability that the player will be a high spender in the next 28 days.
     */
    float getHighSpenderProbability();

    /**
     * Returns the estimated dollar amount the user will spend in the next 28 days.
     *
     * @return The estimated dollar amount the user will spend in the next 28 days.
     */
    float getTotalSpendNext28Days();
  }
}

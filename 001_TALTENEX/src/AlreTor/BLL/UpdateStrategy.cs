/*
 * Whether incoming data is appended to existing data or replaces it.
 */
namespace AlreTor.BLL;

public enum UpdateStrategy {
    Append,
    Replace
}

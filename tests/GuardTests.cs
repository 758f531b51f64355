/*
 * Checks two guard classes. Valid input must pass without throwing, and invalid input must throw
 * ArgumentNullException with the caller's parameter name. Both files share one assertion helper.
 */
using System;
using AbCommons.Models;
using AbUpdate.Model.Helpers;
using DrabeRex.Model.Helper;
using Xunit;

public class GuardTests
{
    private static void AssertThrowsNamed(string parameterName, Action action)
    {
        // Assert.Throws requires the exact type. Range and format failures must therefore also be
        // ArgumentNullException, and a different type such as ArgumentOutOfRangeException would
        // fail.
        Assert.Equal(parameterName, Assert.Throws<ArgumentNullException>(action).ParamName);
    }

    [Fact]
    public void DrabeRexGuardPassesGoodInputAndNamesTheParameterOfBadInput()
    {
        Guard.ThrowIfNull(new object(), "a");
        Guard.ThrowIfNullOrWhitespace("x", "a");
        // A value of 1 passes and 0 throws, so any value below 1 is rejected.
        Guard.ThrowIfNullorLess(1, "a");
        // Zero passes and -1 throws, so only negative values are rejected.
        Guard.ThrowIfLessThanNull(0, "a");
        // Both bounds are inclusive: 1 and 5 pass, while 0 and 6 throw.
        Guard.ThrowIfOutOfBounds(1, 1, 5, "a");
        Guard.ThrowIfOutOfBounds(5, 1, 5, "a");
        Guard.ThrowIfNoUuid("0f8fad5b-d9cb-469f-a165-70867728950e", "a");
        Guard.ValidateAppInformation(new AppInformation { Features = new object() });

        AssertThrowsNamed("obj", () => Guard.ThrowIfNull(null, "obj"));
        // Whitespace-only text is rejected just like null.
        AssertThrowsNamed("text", () => Guard.ThrowIfNullOrWhitespace(" ", "text"));
        AssertThrowsNamed("count", () => Guard.ThrowIfNullorLess(0, "count"));
        AssertThrowsNamed("offset", () => Guard.ThrowIfLessThanNull(-1, "offset"));
        AssertThrowsNamed("low", () => Guard.ThrowIfOutOfBounds(0, 1, 5, "low"));
        AssertThrowsNamed("high", () => Guard.ThrowIfOutOfBounds(6, 1, 5, "high"));
        // This string is one character short of a full UUID, so the format check itself must fail.
        AssertThrowsNamed("id", () => Guard.ThrowIfNoUuid("0f8fad5b-d9cb-469f-a165-70867728950", "id"));
        AssertThrowsNamed("id", () => Guard.ThrowIfNoUuid(null, "id"));
        AssertThrowsNamed("appInformation", () => Guard.ValidateAppInformation(null));
        // A missing Features is reported under the property name "Features", not the argument
        // name.
        AssertThrowsNamed("Features", () => Guard.ValidateAppInformation(new AppInformation()));
    }

    [Fact]
    public void AbUpdateGuardPassesGoodInputAndNamesTheParameterOfBadInput()
    {
        AbUpdateGuard.ThrowIfNull(new object(), "a");
        AbUpdateGuard.ThrowIfNullOrWhitespace("x", "a");
        AbUpdateGuard.ValidateAppInformation(new AppInformation { Features = new object() });

        AssertThrowsNamed("obj", () => AbUpdateGuard.ThrowIfNull(null, "obj"));
        AssertThrowsNamed("text", () => AbUpdateGuard.ThrowIfNullOrWhitespace("", "text"));
        AssertThrowsNamed("appInformation", () => AbUpdateGuard.ValidateAppInformation(null));
        AssertThrowsNamed("Features", () => AbUpdateGuard.ValidateAppInformation(new AppInformation()));
    }
}

/*
 * Tests how InitializeAsync combines the copy cached in localStorage with the copy on the server,
 * counting OnChanged raises.
 */
using System.Text.Json;
using Bunit;
using MelnoLia.Auth.Models;

namespace MelnoLia.Accessibility.Tests;

public class AccessibilityServiceTests : HostContext
{
    private int _changes;

    public AccessibilityServiceTests()
    {
        // Every test starts with Small text cached, so any other text scale seen must have come
        // from the server.
        JSInterop.Setup<string?>("localStorage.getItem", "silver_a11y_prefs")
            .SetResult(JsonSerializer.Serialize(new AccessibilitySettings { TextScale = TextScale.Small }, Json));
        A11y.OnChanged += () => _changes++;
    }

    [Fact]
    public async Task InitializeAppliesTheCachedCopyThenTheServerCopy()
    {
        Server.Stored = JsonSerializer.Serialize(new AccessibilitySettings { TextScale = TextScale.ExtraLarge }, Json);

        await A11y.InitializeAsync();

        // The cached Small is applied first and then the server's ExtraLarge; the server copy is
        // cached once and OnChanged fires once.
        Assert.Equal(TextScale.ExtraLarge, A11y.Current.TextScale);
        Assert.Equal(new[] { "s", "xl" }, Applied.Select(a => a["data-a11y-text"]));
        Assert.Equal(TextScale.ExtraLarge, Assert.Single(Cached).TextScale);
        Assert.Equal(1, _changes);
    }

    [Fact]
    public async Task WithNoServerCopyTheCachedCopyStaysAndApplyAsyncAppliesItAgain()
    {
        await A11y.InitializeAsync();

        // With the server answering 404, the cached Small stays, OnChanged never fires and nothing
        // is written back to localStorage.
        Assert.Equal(TextScale.Small, A11y.Current.TextScale);
        Assert.Equal(0, _changes);
        Assert.Empty(JSInterop.Invocations["localStorage.setItem"]);

        await A11y.ApplyAsync();

        Assert.Equal(new[] { "s", "s" }, Applied.Select(a => a["data-a11y-text"]));
    }
}

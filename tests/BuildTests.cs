/*
 * Starts the game, reads every database from disk, and checks that the shipped module has a player
 * profile naming a start map and at least one item template.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BuildTests
{
    [Fact]
    public void TheGamesOwnDatabasesReadTheShippedModule()
    {
        TestGame.Start();
        DatabaseCollection db = DatabaseCollection.Main;
        db.ReadAllDBFromDisk();
        MannedShipTemplate profile = db.mshipTemplates.Templates.First(t => t.Tags.Contains("playerprofile"));
        Assert.False(string.IsNullOrEmpty(profile.MapToStart));
        Assert.NotEmpty(db.itemTemplates.templates);
    }
}

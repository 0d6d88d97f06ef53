/*
 * Lets an interactive user choose which tenant's debug output to watch by setting
 * ConsoleHelper.ViewTenantId, and blocks on console input until the user exits. With exactly one
 * tenant it shows that tenant and waits for Enter. Otherwise it loops on a selection prompt. The
 * restart callback is checked only before each prompt, not while input is awaited.
 */
using Cloud.Sync.Core;
using Cloud.Sync.Core.Service;
using Microsoft.Extensions.DependencyInjection;
using Spectre.Console;
using System.Collections.Generic;
using System.Linq;

namespace Cloud.Sync.Service;

public static class LiveConsole
{
    public static void ChooseViewTenant(List<IServiceScope> tenantScopes, Func<bool> needsRestart)
    {
        if (needsRestart()) return;

        // Resolves the Tenant registered in each scope that HostedSyncService set up.
        var tenants = tenantScopes.Select(scope => scope.ServiceProvider.GetRequiredService<Tenant>()).ToList();

        // Zero tenants also falls through to the prompt, which then offers only View All and Exit.
        if (tenants.Count == 1)
        {
            AnsiConsole.MarkupLine($"[bold][italic]Viewing [green]{Markup.Escape(tenants[0].Name)}[/]. Press enter to exit.[/][/]");
            AnsiConsole.WriteLine();

            ConsoleHelper.ViewTenantId = tenants[0].Id;
            Console.ReadLine();
        }
        else
        {
            SelectTenantOrExit(tenants, needsRestart);
        }
    }

    private static void SelectTenantOrExit(List<Tenant> tenants, Func<bool> needsRestart)
    {
        while (true)
        {
            if (needsRestart()) return;

            // Set to int.MaxValue while the menu is shown, a value distinct from the null that
            // View All sets.
            ConsoleHelper.ViewTenantId = int.MaxValue;

            var names = tenants.Select(t => Markup.Escape(t.Name));
            var choice = AnsiConsole.Prompt(new SelectionPrompt<string>()
                .Title($"Choose a [green]Tenant[/] to view debug logs")
                .PageSize(10)
                .AddChoices(names.Concat(["[orchid1]View All[/]", "[red1]Exit[/]"])));

            if (choice == "[red1]Exit[/]")
            {
                return; // exit
            }

            AnsiConsole.MarkupLine($"[bold][italic][green]{choice}[/] selected. Press enter to view tenants or exit.[/][/]");
            AnsiConsole.WriteLine();

            if (choice == "[orchid1]View All[/]")
                ConsoleHelper.ViewTenantId = null;
            else
                ConsoleHelper.ViewTenantId = tenants.FirstOrDefault(t => Markup.Escape(t.Name) == choice)?.Id;

            Console.ReadLine();
        }
    }
}

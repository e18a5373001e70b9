// Builds the right panel on the host stand-in and runs each of its actions, printing what came back.
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.DTO;
using Common.Core.Events.DocumentEvents;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Events.FiltersCommandEvents;
using Common.Web.Helpers;
using Host;
using Luminar.RightPanel.ViewModels.TabButtons;

var host = new PanelHost();
var frame = host.Frame;

// Prints a DTO's name, IDs and effect names, then each sub-filter two spaces deeper; a null
// SubFilters list counts as empty.
void PrintDto(IFilterDTO dto, string indent)
{
    Console.WriteLine($"{indent}{dto.Name} ID={dto.ID} LayerId={dto.LayerId} effects: {string.Join(", ", dto.Effects.Select(x => x.EffectName))}");
    foreach (IFilterDTO subFilter in dto.SubFilters ?? new List<IFilterDTO>())
    {
        PrintDto(subFilter, indent + "  ");
    }
}

// Prints the panel's state after an action: the open tab, the Tools highlight, the Edits count,
// each tool group's filters, the edit steps, the current edit and the analytics sent since the
// last step. Clearing Analytics.Sent at the end makes every step show only its own events.
void Step(string title)
{
    Console.WriteLine($"-- {title}");
    Console.WriteLine($"   open tab: {host.Navigator.Current?.Type}; Tools button highlighted: {((ToolsTabButtonViewModel)frame.ToolsButton).IsHighlighted}; Edits count: {((EditsTabButtonViewModel)frame.EditsButton).EditsCount}");
    foreach (var group in host.ToolsTab.FilterGroups)
    {
        Console.WriteLine($"   {group.Hint}: " + string.Join(", ", group.Filters.Cast<FilterView>().Select(x =>
            $"{x.Tool.Name} {x.IconColor}{(x.Tool.IsHighlighted ? " highlighted" : "")}{(x.Tool.IsCollapsed ? "" : " expanded")}")));
    }
    Console.WriteLine($"   edit steps: " + string.Join(", ", host.EditsTab.Filters.Cast<FilterView>().Select(x =>
        $"{x.Tool.Name}{(x.IsActive ? "" : " inactive")}{(x.IsHighlighted ? " highlighted" : "")}")));
    Console.WriteLine($"   current edit: {host.Storage.Composer?.CurrentLayer.GetCurrentEdit()?.Id}; analytics: " +
        string.Join(", ", Analytics.Sent.Select(x => $"{x.Event}={FormatValue(x.Value)}")));
    Analytics.Sent.Clear();
}

// A (name, dictionary) tuple prints as name(key:value ...), e.g. Light(Exposure:0.4); any other
// value prints through interpolation, so null prints as nothing.
string FormatValue(object value) => value switch
{
    ValueTuple<string, Dictionary<string, string>> values => $"{values.Item1}({string.Join(" ", values.Item2.Select(x => $"{x.Key}:{x.Value}"))})",
    _ => $"{value}"
};

PrintDto(host.FiltersDTOFactory.CreateFilter(FilterType.Portrait), "CreateFilter(Portrait): ");
PrintDto(host.FiltersDTOFactory.CreateFilter(FilterType.Light), "CreateFilter(Light): ");
// Only an ArgumentException from CreateFilter(Mask) is caught and its message printed; any other
// exception ends the program.
try
{
    host.FiltersDTOFactory.CreateFilter(FilterType.Mask);
}
catch (ArgumentException e)
{
    Console.WriteLine($"CreateFilter(Mask): {e.Message}");
}
Console.WriteLine($"GetFilterName(Portrait): {host.FiltersDTOFactory.GetFilterName(FilterType.Portrait)}; GetFilterName(Crop): {host.FiltersDTOFactory.GetFilterName(FilterType.Crop)}");

// Layer takes a name followed by filter types; Sky is given none.
var background = new Layer("Background", FilterType.Light, FilterType.Color, FilterType.Portrait, FilterType.Light);
var sky = new Layer("Sky");
host.Storage.Open(new Composer(background, sky));
frame.Init();
Step("image opened, Init()");

frame.ChangeTabCommand.Execute(frame.EditsButton);
Step("switched to Edits");

host.EditsTab.Filters[2].Data.ExpandAsync();
Step("older step (Color) made current");

((FilterView)host.EditsTab.Filters[0]).Hover(true);
// The hover is turned off again right after this print, so later steps don't show it.
Step("newest step hovered");
((FilterView)host.EditsTab.Filters[0]).Hover(false);

// Removes the second element of GetEdits directly on the layer, bypassing the panel's commands.
background.RemoveEdit(background.GetEdits().ElementAt(1));
Step("oldest edit removed");

host.EditsTab.RemoveEditsCommand.Execute(null);
Step("Discard Edits");

host.EditsTab.CloseHintCommand.Execute(null);
Console.WriteLine($"-- Close hint: hint visible = {host.EditsTab.IsHintVisible}");

frame.ChangeTabCommand.Execute(frame.ToolsButton);
Step("back to Tools");

host.ToolsTab.OnNavigateToModuleAsync(NavigationToViewEnum.Crop).Wait();
Step("navigated to the Crop mode");

host.Storage.SelectLayer(sky);
Step("current layer changed to Sky");

// Saves a filter value and a quick-compare value, then publishes FilterValueChanged; the next Step
// lists whatever analytics that publish sent.
host.FilterValues.SaveValue("Light", "Exposure", "0.4");
host.QuickCompareValues.SaveValue(true);
host.Events.GetEvent<FilterValueChanged>().Publish();
Step("FilterValueChanged published after a value and a quick compare were saved");

// Only a quick-compare value is saved this time, before FilterEnabledChanged is published.
host.QuickCompareValues.SaveValue(false);
host.Events.GetEvent<FilterEnabledChanged>().Publish();
Step("FilterEnabledChanged published");

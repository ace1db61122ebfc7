// A small stand-in written for this project to replace the WPF Toolkit's Accordion control
// (own code, written from the callers in src/SettingsAccordion.cs).
using System.Windows;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

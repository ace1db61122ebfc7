/*
 * Demo control that fills the inspector with one property of each kind, for trying out the UI by
 * hand. The constructor builds two bags and shows the first one through the Bag dependency
 * property. A button switches Bag between the two bags. A timer steps two progress bars on the UI
 * thread, and a state button toggles its State between 0 and 1.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Braveren.AppFramework;
using Braveren.AppFramework.WPF;
using System.Timers;
using System.Windows.Threading;

namespace Braveren.AppFramework.WPF.Skins
{
    /// <summary>
    /// This is a sample package that creates a very basic GUI to test the overall application
    /// </summary>
    public partial class DefaultPackageTestControl : UserControl
    {
        private ValuePropertyBag _bag1 = new ValuePropertyBag();
        private ValuePropertyBag _bag2 = new ValuePropertyBag();

        public DefaultPackageTestControl()
        {
            InitializeComponent();

            // the timers just simulate a progress bar of an external media import tool

            System.Timers.Timer omTimer2 = new System.Timers.Timer();
            // The timer fires every 100 ms on a thread-pool thread, so its handler must marshal
            // its work to the dispatcher.
            omTimer2.Elapsed += new ElapsedEventHandler(OnTimedEvent);
            omTimer2.Interval = 100.0;
            omTimer2.Enabled = true;
            // Enabled = true has already started the timer; Loaded and Unloaded then start and
            // stop it with the control's time on screen.
            this.Loaded += delegate { omTimer2.Start(); };
            this.Unloaded += delegate { omTimer2.Stop(); };

            // create a skin bag
            _bag1.AddProperty(new ValuePropertyLabel("Label", "Label"));

            // Each of these entries has a label that names the string passed as its ninth
            // argument, so each row shows which string it uses.
            _bag1.AddProperty(new ValuePropertyInt("Register int: defaultslider", "Hint", 0, 10, 5, true, true, false, "defaultslider", null));
            _bag1.AddProperty(new ValuePropertyDouble("Register double: defaultsliderdiscrete", "Hint", 0, 10, 5, true, true, false, "defaultsliderdiscrete", null));

            _bag1.AddProperty(new ValuePropertyInt("Register int: defaulttext", "Hint", 0, 10, 5, true, true, false, "defaulttext", null));
            _bag1.AddProperty(new ValuePropertyDouble("Register int: defaulttext", "Hint", 0, 10, 5, true, true, false, "defaulttext", null));

            _bag1.AddProperty(new ValuePropertyInt("Register int: defaultcheckbox", "Hint", 0, 1, 1, true, true, false, "defaultcheckbox", null));

            _bag1.AddProperty(new ValuePropertyInt("Int Name", "Hint", 0, 10, 5, true, true, false, null, null));

            var item = new ValuePropertyItemList("Item List Name", "Hint", true, true, false, null, null);
            item.AddItem("item1");
            item.AddItem("item2 long text");
            item.AddItem("item3");
            // Selects the second item, "item2 long text".
            item.SelectedItem = 1;
            _bag1.AddProperty(item);

            _bag1.AddProperty(new ValuePropertyBool("Bool Name", "Hint", false, true, true, false, null, null));
            _bag1.AddProperty(new ValuePropertyString("String Name", "Hint", "Hi", true, true, true, false, null, null));
            _bag1.AddProperty(new ValuePropertyDouble("Double Name", "Hint", 0, 1, 0, true, true, false, null, null));


            _bag1.AddProperty(new ValuePropertyTrigger("Trigger Name", "Hint Trigger", "Trigger", true, true, false, null, null));

           
            var subbag1 = new ValuePropertyBag("Subbag1");

            subbag1.AddProperty(new ValuePropertyBool("Bool Name1", "Hint", false, true, true, false, null, null));

        
            subbag1.AddProperty(new ValuePropertyString("String Name1", "Hint", "Hi", true, true, true, false, null, null));

            subbag1.AddProperty(new ValuePropertyDouble("Double Name1", "Hint", 0, 1, 0, true, true, false, null, null));

            subbag1.AddProperty(new ValuePropertyColor("Color Name1", "Hint", System.Drawing.Color.Green, true, true, false, false, null, null));
            
            subbag1.AddProperty(new ValuePropertyTrigger("Trigger Name1", "Hint Trigger", "Trigger1", true, true, false, null, null));

            _bag1.AddProperty(subbag1);
           
            var subbag2 = new ValuePropertyBag("Subbag2");

            subbag2.AddProperty(new ValuePropertyBool("Bool Name3", "Hint", false, true, true, false, null, null));
            subbag2.AddProperty(new ValuePropertyString("String Name3", "Hint", "Hi", true, true, true, false, null, null));
            subbag2.AddProperty(new ValuePropertyDouble("Double Name3", "Hint", 0, 1, 0, true, true, false, null, null));
            subbag2.AddProperty(new ValuePropertyTrigger("Trigger Name2", "Hint Trigger", "Trigger2", true, true, false, null, null));


            // This sub-bag always shows expanded and cannot be collapsed.
            subbag2.CanCollapse = false;
            subbag2.IsExpanded = true;
            _bag1.AddProperty(subbag2);
       
            // The same subbag2 instance is added to both bags, so a change made through one bag
            // shows in the other.
            _bag2.AddProperty(subbag2);

            this.Bag = _bag1;
        }

        public ValuePropertyBag Bag
        {
            get { return (ValuePropertyBag)GetValue(BagProperty); }
            set { SetValue(BagProperty, value); }
        }

        /// <summary>
        /// The default metadata holds a single ValuePropertyBag shared by every instance until the
        /// constructor replaces it with _bag1.
        /// </summary>
        public static readonly DependencyProperty BagProperty =
            DependencyProperty.Register("Bag", typeof(ValuePropertyBag), typeof(DefaultPackageTestControl), new UIPropertyMetadata(new ValuePropertyBag()));


        private delegate void TimerEventHandler();
        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {

            // Each tick moves the bar by 2 and the pie by 3, that is 20 and 30 per second. Either
            // one goes back to its Minimum once it reaches its Maximum.
            this.Dispatcher.BeginInvoke(
                                System.Windows.Threading.DispatcherPriority.Send,
                                new TimerEventHandler(delegate
                                {
                                    progressBar.Value += 2;

                                    if (progressBar.Value >= progressBar.Maximum)
                                    {
                                        progressBar.Value = progressBar.Minimum;
                                    }

                                    progressBarPie.Value += 3;

                                    if (progressBarPie.Value >= progressBarPie.Maximum)
                                    {
                                        progressBarPie.Value = progressBarPie.Minimum;
                                    }
                                }));


        }

        private void StateButton_Click(object sender, RoutedEventArgs e)
        {
            StateButton sb = sender as StateButton;

            // Any State other than 0 becomes 0.
            if (sb.State == 0)
            {
                sb.State = 1;
            }
            else
            {
                sb.State = 0;
            }

        }

        private void changeBagButton_Click(object sender, RoutedEventArgs e)
        {
            // Any Bag other than _bag1 switches back to _bag1.
            if (Bag == _bag1)
            {
                Bag = _bag2;
            }
            else
            {
                Bag = _bag1;
            }
        }


    }
}

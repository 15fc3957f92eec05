/*
 * Shows a grid of randomly coloured swatch buttons above a row of eleven lightness variants of one
 * colour, and raises ButtonClicked or ShadeClicked with the pressed button as sender. The
 * constructor builds the empty grid and shade row. GenerateGrid then fills the grid, copies saved
 * App colours into the first fifteen swatches on its first call per instance, and builds the shade
 * row. GetShades can be called again later to rebuild only the shade row around another colour.
 */
using System;
using Xamarin.Forms;

namespace Xd6.Options
{
    public class ColourButtonGrid: ContentView
    {
        StackLayout layout;
        /// <summary>
        /// Number of shade buttons; with the 0.1 step used in GetShades, 11 levels span luminosity
        /// offsets from -0.5 to +0.5.
        /// </summary>
        const int SHADE_LEVELS = 11;
        const double SHADE_BUTTON_BORDER = 0.1;
        const double SHADE_GRID_SPACING = 0.1;
        const string DEFAULT_SHADE_COLOR = "#AAA";
        public int Rows { get; set; }
        public int Columns { get; set; }

        Grid Grid { get; set; }
        FlexLayout ShadeLayout { get; set; }
        public event EventHandler ButtonClicked;
        public event EventHandler ShadeClicked;
        Random random = new Random();
        /// <summary>
        /// Set to false at the end of the first GenerateGrid call, so saved App colours are copied
        /// into the swatches only once per instance.
        /// </summary>
        bool firstUse = true;

        public ColourButtonGrid()
        {
            InitGrid();
            ShadeLayout = new FlexLayout()
            {
                Direction = FlexDirection.Row
            };

            layout = new StackLayout();
            layout.Children.Add(Grid);
            layout.Children.Add(ShadeLayout);


            Content = layout;
        }

        /// <summary>
        /// Row and column definitions follow Rows and Columns as they stand when this runs; the
        /// constructor calls it before any property setter on the new instance can run.
        /// </summary>
        void InitGrid()
        {
            Grid = new Grid();
            for (int c = 0; c < Columns; c++)
                Grid.ColumnDefinitions.Add(new ColumnDefinition()
                {
                    Width = new GridLength(1, GridUnitType.Star)
                });

            for (int r = 0; r < Rows; r++)
                Grid.RowDefinitions.Add(new RowDefinition()
                {
                    Height = new GridLength(1, GridUnitType.Star)
                });
        }

        public void GenerateGrid(string colorString = DEFAULT_SHADE_COLOR)
        {
            // Buttons are added column by column, so a child's index is c * Rows + r; with Rows =
            // 5, children[6] sits in column 1, row 1.
            for (int c = 0; c < Columns; c++)
            {
                for (int r = 0; r < Rows; r++)
                {
                    var button = new Button()
                    {
                        BackgroundColor = GetRandomColour(),
                        BorderColor = Color.Black,
                    };
                    button.Clicked += Button_Clicked;
                    Grid.Children.Add(button, c, r);
                }
            }

            //App has been editable before - but shades are still random - reinstate them if they are unique
            if (firstUse)
            {
                // The fixed indices 0 to 14 need Rows * Columns to be at least 15 on the first
                // call. A saved colour replaces a random swatch only if no button already shows
                // it, including swatches replaced earlier in this block, so a duplicate keeps its
                // random colour.
                App app = Application.Current as App;
                var children = Grid.Children;
                if (IsUnique(app.MainBackgroundColour)) children[0].BackgroundColor = Color.FromHex(app.MainBackgroundColour);
                if (IsUnique(app.NavBarColour)) children[1].BackgroundColor = Color.FromHex(app.NavBarColour);
                if (IsUnique(app.NavTextColour)) children[2].BackgroundColor = Color.FromHex(app.NavTextColour);
                if (IsUnique(app.StandardButtonColour)) children[3].BackgroundColor = Color.FromHex(app.StandardButtonColour);
                if (IsUnique(app.StandardButtonTextColour)) children[4].BackgroundColor = Color.FromHex(app.StandardButtonTextColour);
                if (IsUnique(app.StandardButtonBorderColour)) children[5].BackgroundColor = Color.FromHex(app.StandardButtonBorderColour);
                if (IsUnique(app.HighlightButtonColour)) children[6].BackgroundColor = Color.FromHex(app.HighlightButtonColour);
                if (IsUnique(app.HighlightButtonTextColour)) children[7].BackgroundColor = Color.FromHex(app.HighlightButtonTextColour);
                if (IsUnique(app.HighlightButtonBorderColour)) children[8].BackgroundColor = Color.FromHex(app.HighlightButtonBorderColour);
                if (IsUnique(app.LabelColour)) children[9].BackgroundColor = Color.FromHex(app.LabelColour);
                if (IsUnique(app.LabelTextColour)) children[10].BackgroundColor = Color.FromHex(app.LabelTextColour);
                if (IsUnique(app.LabelBorderColour)) children[11].BackgroundColor = Color.FromHex(app.LabelBorderColour);
                if (IsUnique(app.DiceColour)) children[12].BackgroundColor = Color.FromHex(app.DiceColour);
                if (IsUnique(app.DiceBackgroundColour)) children[13].BackgroundColor = Color.FromHex(app.DiceBackgroundColour);
                if (IsUnique(app.DiceHighlightColour)) children[14].BackgroundColor = Color.FromHex(app.DiceHighlightColour);
                firstUse = false;

            }
            // The colorString argument only sets the base of the shade row; the swatches stay
            // random or restored.
            GetShades(Color.FromHex(colorString));
        }

        /// <summary>
        /// Parses the hex string and scans every grid child as a Button, returning false on the
        /// first exact colour match.
        /// </summary>
        bool IsUnique(string colorString)
        {
            var targetColour = Color.FromHex(colorString);
            foreach (var view in Grid.Children)
                if (((Button)view).BackgroundColor == targetColour)
                    return false;
            return true;
        }

        public void GetShades(Color color)
        {
            // Clearing first keeps repeated calls from appending a second set of shades.
            ShadeLayout.Children.Clear();
            // The step reuses the border constant, 0.1, so offsets run -0.5, -0.4, and so on up to
            // about +0.5.
            double interval = SHADE_BUTTON_BORDER;
            double offset = -0.5;
            for (int i = 0; i < SHADE_LEVELS; i++)
            {
                var button = new Button()
                {
                    BackgroundColor = color.AddLuminosity(offset),

                    BorderWidth = SHADE_BUTTON_BORDER,
                    Margin = 0,
                    CornerRadius = 0
                };
                // Index 5 has an offset of about 0, which is the base colour itself, and gets a
                // 2-unit horizontal margin to set it apart.
                if (i == 5) button.Margin = new Thickness(2, 0);

                button.Clicked += Shade_Clicked;
                ShadeLayout.Children.Add(button);
                offset += interval;
            }
        }

        /// <summary>
        /// Each channel is an independent value in [0, 1) from the one shared Random instance, with
        /// full alpha.
        /// </summary>
        public Color GetRandomColour() => new Color(RandomDouble(), RandomDouble(), RandomDouble());

        public double RandomDouble() => random.NextDouble();

        /// <summary>
        /// Passes the clicked swatch on as sender with empty arguments, so handlers identify the
        /// button through sender.
        /// </summary>
        void Button_Clicked(object sender, EventArgs e) => ButtonClicked.Invoke(sender, EventArgs.Empty);

        /// <summary>
        /// Forwards shade clicks the same way, raising ShadeClicked.
        /// </summary>
        void Shade_Clicked(object sender, EventArgs e) => ShadeClicked.Invoke(sender, EventArgs.Empty);
    }
}

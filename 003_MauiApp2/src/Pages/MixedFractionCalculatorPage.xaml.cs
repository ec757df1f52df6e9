/*
 * Implements a mixed-number calculator page. Button handlers build a current operand from separate
 * whole, numerator and denominator digit blocks, and an operator button moves that operand into a
 * stored first operand. ApplyPendingOperation combines the two as improper fractions, reduces the
 * result and writes it back into the current fields as a mixed number. It runs either when a
 * second operator follows a typed operand (chaining) or on equals. Each handler that changes state
 * ends with UpdateDisplay, which redraws the label from the fields, while OnDecimalClicked
 * overwrites the label with a decimal view and leaves the fields untouched.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;

namespace MauiApp2.Pages
{
    public partial class MixedFractionCalculatorPage : ContentPage
    {
        /// <summary>
        /// Operand being typed. A denominator of 0 means the operand has no fraction part, and
        /// HasOperand treats all three at zero as nothing entered.
        /// </summary>
        private int _currentWhole = 0;
        private int _currentNumerator = 0;
        private int _currentDenominator = 0;

        /// <summary>
        /// Left-hand operand, held only while _operationSelected is true; after chaining it holds
        /// the running result.
        /// </summary>
        private int _firstWhole = 0;
        private int _firstNumerator = 0;
        private int _firstDenominator = 0;
        /// <summary>
        /// Holds the operator button's text, which ApplyPendingOperation matches against "+", "-",
        /// "×" and "÷".
        /// </summary>
        private string _selectedOperation = "";
        private bool _operationSelected = false;

        public MixedFractionCalculatorPage()
        {
            InitializeComponent();
            // Draws the initial "0" before any button is pressed.
            UpdateDisplay();
        }

        /// <summary>
        /// Opens the intro page modally inside its own NavigationPage with the bar hidden, so that
        /// page can push further pages without showing a navigation bar.
        /// </summary>
        private async void OnDoorCutRailClicked(object? sender, EventArgs e)
        {
            var introPage = new DoorCutRailIntroPage();
            var navPage = new NavigationPage(introPage);
            NavigationPage.SetHasNavigationBar(navPage, false);
            await Navigation.PushModalAsync(navPage);
        }

        private void OnWholeClicked(object? sender, EventArgs e)
        {
            if (sender is Button button)
            {
                // Appends the button's digit to the whole block by decimal shifting, e.g. whole 12
                // then "3" gives 123.
                int digit = int.Parse(button.Text);
                _currentWhole = _currentWhole * 10 + digit;
                UpdateDisplay();
            }
        }

        private void OnNumeratorClicked(object? sender, EventArgs e)
        {
            if (sender is Button button)
            {
                int digit = int.Parse(button.Text);
                _currentNumerator = _currentNumerator * 10 + digit;
                UpdateDisplay();
            }
        }

        private void OnDenominatorClicked(object? sender, EventArgs e)
        {
            if (sender is Button button)
            {
                int digit = int.Parse(button.Text);
                _currentDenominator = _currentDenominator * 10 + digit;
                UpdateDisplay();
            }
        }

        private void OnCommonFractionClicked(object? sender, EventArgs e)
        {
            if (sender is Button button)
            {
                // A button such as "3/8" replaces the numerator and denominator outright and
                // leaves the whole part unchanged.
                var parts = button.Text.Split('/');
                if (parts.Length == 2 &&
                    int.TryParse(parts[0], out int num) &&
                    int.TryParse(parts[1], out int den))
                {
                    _currentNumerator = num;
                    _currentDenominator = den;
                    UpdateDisplay();
                }
                else if (button.Text.EndsWith("\""))
                {
                    // Any other button whose text ends in a double quote adds one to the whole
                    // part instead.
                    _currentWhole += 1;
                    UpdateDisplay();
                }
            }
        }

        private void OnPiClicked(object? sender, EventArgs e)
        {
            // These constant buttons set only the fraction block, unreduced, and keep the typed
            // whole part.
            _currentNumerator = 314;
            _currentDenominator = 100;
            UpdateDisplay();
        }

        private void OnSqrtTwoClicked(object? sender, EventArgs e)
        {
            _currentNumerator = 142;
            _currentDenominator = 100;
            UpdateDisplay();
        }

        private void OnGoldenRatioClicked(object? sender, EventArgs e)
        {
            _currentNumerator = 618;
            _currentDenominator = 382;
            UpdateDisplay();
        }

        /// <summary>
        /// Resets both operands and the pending operator, returning the page to its startup state.
        /// </summary>
        private void OnClearClicked(object? sender, EventArgs e)
        {
            _currentWhole = 0;
            _currentNumerator = 0;
            _currentDenominator = 0;
            _firstWhole = 0;
            _firstNumerator = 0;
            _firstDenominator = 0;
            _selectedOperation = "";
            _operationSelected = false;
            UpdateDisplay();
        }

        private void OnBackspaceClicked(object? sender, EventArgs e)
        {
            if (_operationSelected && !HasOperand(_currentWhole, _currentNumerator, _currentDenominator))
            {
                // Backspace drops the last digit of the most recently filled block: denominator
                // first, then numerator, then whole. While an operation is pending and no second
                // operand is typed yet it edits the first operand.
                if (_firstDenominator != 0)
                    _firstDenominator /= 10;
                else if (_firstNumerator != 0)
                    _firstNumerator /= 10;
                else if (_firstWhole != 0)
                    _firstWhole /= 10;
            }
            else
            {
                // Without a pending operator, or once a second operand exists, backspace edits the
                // current operand; integer division drops the last digit, e.g. denominator 16
                // becomes 1.
                if (_currentDenominator != 0)
                    _currentDenominator /= 10;
                else if (_currentNumerator != 0)
                    _currentNumerator /= 10;
                else if (_currentWhole != 0)
                    _currentWhole /= 10;
            }
            UpdateDisplay();
        }

        /// <summary>
        /// Any nonzero block counts as entered, so an operand typed as plain 0 looks the same as no
        /// input.
        /// </summary>
        private static bool HasOperand(int whole, int numerator, int denominator)
        {
            return whole != 0 || numerator != 0 || denominator != 0;
        }

        private void OnOperationSelected(object? sender, EventArgs e)
        {
            if (sender is not Button btn)
                return;

            // Chain: (acc) [op] (current) [op2] (current2) without requiring "="
            // BUT: if no second number was entered, just change the operation
            if (_operationSelected && HasOperand(_currentWhole, _currentNumerator, _currentDenominator))
            {
                // Folds the typed operand into the first one; the result lands in the current
                // fields and is then copied to the first operand below, so 1 + 2 + shows 3 +.
                ApplyPendingOperation();
            }
            else if (_operationSelected)
            {
                // No second number entered, just change the operation
                _selectedOperation = btn.Text;
                UpdateDisplay();
                return;
            }

            // Store LHS (either new first operand or chained result)
            _firstWhole = _currentWhole;
            _firstNumerator = _currentNumerator;
            _firstDenominator = _currentDenominator;

            // Reset current to enter the RHS
            _currentWhole = 0;
            _currentNumerator = 0;
            _currentDenominator = 0;

            _selectedOperation = btn.Text;
            _operationSelected = true;
            UpdateDisplay();
        }

        private void OnEqualsClicked(object? sender, EventArgs e)
        {
            if (!_operationSelected)
                return;

            // The result stays in the current fields, so further digit presses append to the
            // result's blocks rather than starting fresh.
            ApplyPendingOperation();

            // Clearing the flag makes the display show only the result and stops repeated equals
            // from reapplying the operator.
            _operationSelected = false;
            UpdateDisplay();
        }

        private void ApplyPendingOperation()
        {
            // A missing denominator is treated as 1, so whole-only operands become n/1.
            int firstDen = _firstDenominator == 0 ? 1 : _firstDenominator;
            int secondDen = _currentDenominator == 0 ? 1 : _currentDenominator;

            // Converts to an improper fraction, subtracting the numerator when the whole part is
            // negative: -2 1/4 gives -2*4 - 1 = -9, i.e. -9/4.
            int firstTotal = _firstWhole * firstDen + (_firstWhole < 0 ? -_firstNumerator : _firstNumerator);
            int secondTotal = _currentWhole * secondDen + (_currentWhole < 0 ? -_currentNumerator : _currentNumerator);

            int numerator = 0;
            int denominator = 1;

            switch (_selectedOperation)
            {
                case "+":
                    // Worked example: 1 1/2 + 3/4 gives 3*4 + 3*2 = 18 over 8, which reduces to
                    // 9/4 below.
                    numerator = firstTotal * secondDen + secondTotal * firstDen;
                    denominator = firstDen * secondDen;
                    break;
                case "-":
                    numerator = firstTotal * secondDen - secondTotal * firstDen;
                    denominator = firstDen * secondDen;
                    break;
                case "×":
                    numerator = firstTotal * secondTotal;
                    denominator = firstDen * secondDen;
                    break;
                case "÷":
                    // Dividing by a zero operand, or an operator text matching no case, leaves
                    // 0/1, so the result shows as 0.
                    if (secondTotal != 0)
                    {
                        numerator = firstTotal * secondDen;
                        denominator = firstDen * secondTotal;
                    }
                    break;
            }

            // Reduces by the greatest common divisor of the absolute values; for 18/8 the gcd is
            // 2, giving 9/4.
            int gcd = GCD(Math.Abs(numerator), Math.Abs(denominator));
            if (gcd > 0)
            {
                numerator /= gcd;
                denominator /= gcd;
            }

            // Moves any negative sign from the denominator to the numerator so the split below
            // sees a positive denominator.
            if (denominator < 0)
            {
                numerator = -numerator;
                denominator = -denominator;
            }

            // Integer division truncates toward zero: 9/4 gives whole 2, remainder 1, denominator
            // 4, and -9/4 gives whole -2 with the remainder -1 made positive. When the whole part
            // is 0, as for -3/4, the numerator keeps the sign; a zero remainder sets the
            // denominator to 0 so no fraction is shown.
            _currentWhole = numerator / denominator;
            _currentNumerator = _currentWhole == 0 ? numerator % denominator : Math.Abs(numerator % denominator);
            _currentDenominator = _currentNumerator == 0 ? 0 : denominator;
        }

        /// <summary>
        /// Euclid's algorithm by repeated remainder; GCD(18, 8) steps through (8, 2) and (2, 0) and
        /// returns 2.
        /// </summary>
        private int GCD(int a, int b)
        {
            while (b != 0)
            {
                int temp = b;
                b = a % b;
                a = temp;
            }
            return a;
        }

        private static void AppendFractionSpans(FormattedString formattedString, int whole, int numerator, int denominator, bool includeWhole)
        {
            // Whole part is drawn larger with a trailing space, then the fraction smaller, e.g. "2
            // " then "1/4".
            if (includeWhole && whole != 0)
            {
                formattedString.Spans.Add(new Span { Text = whole + " ", FontSize = 24 });
            }

            if (numerator == 0 && denominator == 0)
                return;

            // A nonzero denominator shows "n/d" even when n is 0, while a numerator without a
            // denominator shows as a bare number.
            if (denominator != 0)
            {
                formattedString.Spans.Add(new Span { Text = numerator + "/" + denominator, FontSize = 16 });
            }
            else if (numerator != 0)
            {
                formattedString.Spans.Add(new Span { Text = numerator + "", FontSize = 16 });
            }
        }

        private void UpdateDisplay()
        {
            var formattedString = new FormattedString();

            if (_operationSelected)
            {
                AppendFractionSpans(formattedString, _firstWhole, _firstNumerator, _firstDenominator, includeWhole: true);

                // A pending first operand of zero renders no spans, so an explicit "0" is added
                // before the operator.
                if (_firstWhole == 0 && _firstNumerator == 0 && _firstDenominator == 0)
                {
                    formattedString.Spans.Add(new Span { Text = "0", FontSize = 24, FontAttributes = FontAttributes.Bold });
                }

                formattedString.Spans.Add(new Span { Text = " " + _selectedOperation + " ", FontSize = 20, FontAttributes = FontAttributes.Bold });
            }

            AppendFractionSpans(formattedString, _currentWhole, _currentNumerator, _currentDenominator, includeWhole: true);

            // Fallback so the label never goes blank when nothing has been entered.
            if (formattedString.Spans.Count == 0)
            {
                formattedString.Spans.Add(new Span { Text = "0", FontSize = 24, FontAttributes = FontAttributes.Bold });
            }

            DisplayLabel.FormattedText = formattedString;
        }

        private void OnDecimalClicked(object? sender, EventArgs e)
        {
            double decimalValue = 0;

            if (_currentDenominator != 0)
            {
                // Applies the same sign rule as ApplyPendingOperation: -2 1/4 becomes -2.25, and 0
                // with -3/4 becomes -0.75.
                decimalValue = _currentWhole + ((double)(_currentWhole < 0 ? -_currentNumerator : _currentNumerator) / _currentDenominator);
            }
            else
            {
                // A numerator without a denominator is ignored here, so only the whole part is
                // shown.
                decimalValue = _currentWhole;
            }

            var formattedString = new FormattedString();
            formattedString.Spans.Add(new Span
            {
                Text = decimalValue.ToString("0.######"),
                FontSize = 28,
                FontAttributes = FontAttributes.Bold,
                TextColor = Colors.DarkBlue
            });

            DisplayLabel.FormattedText = formattedString;
        }
    }
}

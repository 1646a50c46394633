/*
 * Tests the shared static helpers directly, with no server or network. It covers field validation,
 * keyed hashing, parsing of calendar dates, lookup of service data by coordinates, and cancelling
 * RequestHandler callbacks.
 */
using System;
using HealthBooking.DAL;
using HealthBooking.Utilities;
using Xunit;

namespace HealthBooking.Tests.Shared
{
    public class ValidationTests
    {
        /// <summary>
        /// A valid address needs a dot in its domain and no spaces. An empty string fails.
        /// </summary>
        [Theory]
        [InlineData("ana@example.com", true)]
        [InlineData("ana@example", false)]
        [InlineData("ana example.com", false)]
        [InlineData("", false)]
        public void EmailRule(string email, bool valid) => Assert.Equal(valid, ValidateFields.MandatoryEmailIsValid(email));

        [Fact]
        public void PasswordNameAndFieldRules()
        {
            // Passwords need six characters: five fail and six pass. A name or field made only of
            // spaces fails.
            Assert.False(ValidateFields.MandatoryPasswordIsValid(""));
            Assert.False(ValidateFields.MandatoryPasswordIsValid("12345"));
            Assert.True(ValidateFields.MandatoryPasswordIsValid("123456"));
            Assert.False(ValidateFields.MandatoryNameIsValid(" "));
            Assert.False(ValidateFields.MandatoryField("  "));
        }

        [Fact]
        public void BirthdayNeedsMinimumAge()
        {
            // A birthday exactly MinimumAge years ago passes, and one day later fails. The ticks
            // overload agrees, and 0 ticks fails rather than counting as a very old date.
            var adult = DateTime.Today.AddYears(-ValidateFields.MinimumAge);
            Assert.True(ValidateFields.MandatoryBirthdayIsValid(adult));
            Assert.False(ValidateFields.MandatoryBirthdayIsValid(adult.AddDays(1)));
            Assert.True(ValidateFields.MandatoryBirthdayIsValid(adult.Ticks));
            Assert.False(ValidateFields.MandatoryBirthdayIsValid(0L));
        }

        [Fact]
        public void PhoneLanguagesAndOptionalNumber()
        {
            // Spaces between digits are allowed, but a letter is not.
            Assert.True(ValidateFields.MandatoryPhoneIsValid("912 345 678"));
            Assert.False(ValidateFields.MandatoryPhoneIsValid("91a345678"));
            Assert.False(ValidateFields.MandatoryLanguagesIsValid(new[] { "" }));
            Assert.True(ValidateFields.MandatoryLanguagesIsValid(new[] { "pt" }));
            // Empty passes because the number is optional, but "12a" fails.
            Assert.True(ValidateFields.OptionalNumberIsValid(""));
            Assert.False(ValidateFields.OptionalNumberIsValid("12a"));
        }

        [Fact]
        public void HashIsKeyedAndStable()
        {
            // The same text and key always give the same hash. A different key or letter case
            // gives a different hash, and the plain text never shows in it.
            var hash = Encryption.GenerateHash("secret", AppUtils.PrivateKey);
            Assert.Equal(hash, Encryption.GenerateHash("secret", AppUtils.PrivateKey));
            Assert.NotEqual(hash, Encryption.GenerateHash("secret", "other key"));
            Assert.NotEqual(hash, Encryption.GenerateHash("Secret", AppUtils.PrivateKey));
            Assert.DoesNotContain("secret", hash);
        }

        [Fact]
        public void SearchDatesFromTheCalendar()
        {
            // A day/month/year range ends at the last tick of its end day, so 20/05 gives 21/05
            // minus one tick. A single formatted date covers that whole day.
            DateUtils.GetStartAndEndDates("18/05/2030-20/05/2030", out var start, out var end);
            Assert.Equal(new DateTime(2030, 5, 18), start);
            Assert.Equal(new DateTime(2030, 5, 21).AddTicks(-1), end);

            DateUtils.GetStartAndEndDates(DateUtils.FormatDateTimeSimple(new DateTime(2030, 1, 2)), out start, out end);
            Assert.Equal(new DateTime(2030, 1, 2), start);
            Assert.Equal(new DateTime(2030, 1, 3).AddTicks(-1), end);
        }

        [Fact]
        public void ServiceWaitNearCondeixaStartsBeforeItEnds()
        {
            // Coordinates 40.11, -8.50 give Condeixa-a-Nova, whose wait range must not be
            // inverted.
            var data = ServiceUtils.GetDataFromLocation(new HealthBooking.BL.Models.Appointements.Location("", "", 40.11, -8.50));
            Assert.Equal("Condeixa-a-Nova", data.Location.Name);
            Assert.True(data.MinWaitTime <= data.MaxWaitTime);
        }

        [Fact]
        public void CancelledHandlerRunsNoCallback()
        {
            int calls = 0;
            // Both callbacks add to calls. Before Cancel the success delegate runs and returns
            // true. After it, neither delegate runs and both return false, so calls stays at 1.
            var handler = new RequestHandler<int>(_ => calls++, _ => calls++);
            Assert.True(handler.ExecuteSuccessDelegate(1));
            handler.Cancel();
            Assert.False(handler.ExecuteSuccessDelegate(1));
            Assert.False(handler.ExecuteErrorDelegate(null));
            Assert.Equal(1, calls);
        }
    }
}

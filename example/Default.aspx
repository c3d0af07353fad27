<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <title>ObviVia example</title>
</head>
<body>
  <form id="F" runat="server">
    <p>
      From <GarlaNia:DateTextBox ID="D1" runat="server" xRangeEndControlID="D2" xRangeMinDays="1" xSpecialDatesControlID="SD1" />
      to <GarlaNia:DateTextBox ID="D2" runat="server" />
      <GarlaNia:QuickDateMenu ID="Q1" runat="server" xDateTextBoxControlID="D1">
        <GarlaNia:QuickDateItem xName="This Month" xQuickRange="ThisMonth" />
        <GarlaNia:QuickDateItem xName="Next Month" xQuickRange="NextMonth" />
      </GarlaNia:QuickDateMenu>
      at <GarlaNia:TimeOfDayTextBox ID="T1" runat="server" xDateTextBoxControlID="D1" />
      <GarlaNia:DateTextBoxValidator ID="V1" runat="server" ControlToValidate="D1" ErrorMessage="Enter a valid date." />
    </p>
    <p>Month: <GarlaNia:MonthYearTextBox ID="M1" runat="server" /></p>
    <GarlaNia:SpecialDates ID="SD1" runat="server">
      <GarlaNia:SpecialAnnualDate xMonth="12" xDayOffset="25" xSelectable="Unselectable" xLabel="Christmas" />
      <GarlaNia:SpecialDayOfWeek xDayOfWeek="Sunday" xSelectable="Unselectable" xLabel="Closed" />
      <GarlaNia:SpecialAnnualDate xMonth="12" xDayOffset="31" xSelectable="Suggested" xLabel="New Year's Eve" />
    </GarlaNia:SpecialDates>
    <GarlaNia:CS_Calendar ID="C1" runat="server" xSpecialDatesControlID="SD1" />
    <p><asp:Button ID="Submit" runat="server" Text="Submit" /></p>
  </form>
</body>
</html>

// CSCalendar.js
// CS_Calendar on the client: the month view filled in with the server's rules (the twin of
// CS_Calendar.FillInMonth), the selection kept in the hidden fields <cal>_Day, _Month (0-11) and
// _Year, the header, footer and menu commands, the command keys and the arrow keys. Every setting
// is an attribute of the calendar's <div>. Needs PDP_Globals.js; uses SpecialDates.js for the
// special dates of SDId.

//---------------------------------------------------------------- state

function CSC_Hidden(pCalendar, pName)
{
  return PDP_GetById(pCalendar.id + '_' + pName);
}

// The selected date, or null.
function CSC_Selection(pCalendar)
{
  var vDay = CSC_Hidden(pCalendar, 'Day');
  if (vDay == null || !parseInt(vDay.value, 10))
    return null;
  return new Date(parseInt(CSC_Hidden(pCalendar, 'Year').value, 10), parseInt(CSC_Hidden(pCalendar, 'Month').value, 10), parseInt(vDay.value, 10));
}

function CSC_SetSelection(pCalendar, pDate)
{
  if (CSC_Hidden(pCalendar, 'Day') == null)
    return;
  CSC_Hidden(pCalendar, 'Day').value = pDate ? pDate.getDate() : 0;
  CSC_Hidden(pCalendar, 'Month').value = pDate ? pDate.getMonth() : 0;
  CSC_Hidden(pCalendar, 'Year').value = pDate ? pDate.getFullYear() : 0;
}

// The first of the month in view.
function CSC_View(pCalendar)
{
  var vToday = PDP_Today(pCalendar);
  var vYear = parseInt(PDP_Attr(pCalendar, 'Year', String(vToday.getFullYear())), 10);
  var vMonth = parseInt(PDP_Attr(pCalendar, 'Month', String(vToday.getMonth())), 10);
  return new Date(vYear, vMonth, 1);
}

// Shows the month of pDate, kept within the min/max months as the server keeps it.
function CSC_SetView(pCalendar, pDate)
{
  var vMin = PDP_GetAttrDate(pCalendar, 'Min'), vMax = PDP_GetAttrDate(pCalendar, 'Max');
  var vView = new Date(pDate.getFullYear(), pDate.getMonth(), 1);
  if (vMin != null && vView < new Date(vMin.getFullYear(), vMin.getMonth(), 1))
    vView = new Date(vMin.getFullYear(), vMin.getMonth(), 1);
  else if (vMax != null && vView > vMax)
    vView = new Date(vMax.getFullYear(), vMax.getMonth(), 1);
  PDP_SetAttr(pCalendar, 'Month', vView.getMonth());
  PDP_SetAttr(pCalendar, 'Year', vView.getFullYear());
}

// The date of the first cell: the first of the month, moved back to the first day of the week.
function CSC_FirstCellDate(pCalendar)
{
  var vView = CSC_View(pCalendar);
  var vFirstDay = parseInt(PDP_Attr(pCalendar, 'FDOW', '0'), 10);
  var vBack = (vView.getDay() - vFirstDay + 7) % 7;
  return new Date(vView.getFullYear(), vView.getMonth(), 1 - vBack);
}

function CSC_SameDay(pDate1, pDate2)
{
  return pDate1 != null && pDate2 != null && pDate1.getFullYear() == pDate2.getFullYear()
    && pDate1.getMonth() == pDate2.getMonth() && pDate1.getDate() == pDate2.getDate();
}

// The week of the year as .NET's Calendar.GetWeekOfYear gives it for a rule (0 FirstDay,
// 1 FirstFullWeek, 2 FirstFourDayWeek) and first day of the week.
function CSC_WeekOfYear(pDate, pRule, pFirstDay)
{
  var vJan1 = new Date(pDate.getFullYear(), 0, 1);
  var vDayOfYear = Math.round((new Date(pDate.getFullYear(), pDate.getMonth(), pDate.getDate()) - vJan1) / 86400000);
  var vBefore = (vJan1.getDay() - pFirstDay + 7) % 7;
  if (pRule == 0)
    return Math.floor((vDayOfYear + vBefore) / 7) + 1;
  // The first week starts on the first day of the week, or before Jan 1 when it would hold at
  // least four days of the year.
  var vStart = (7 - vBefore) % 7;
  if (pRule == 2 && vStart >= 4)
    vStart -= 7;
  if (vDayOfYear < vStart)
    return CSC_WeekOfYear(new Date(pDate.getFullYear() - 1, 11, 31), pRule, pFirstDay);
  return Math.floor((vDayOfYear - vStart) / 7) + 1;
}

//---------------------------------------------------------------- rendering

// Fills in the month in view, with the classes, texts, roles and borders that FillInMonth gives.
function CSC_Render(pCalendar)
{
  var vId = pCalendar.id;
  var vView = CSC_View(pCalendar);
  var vFirst = CSC_FirstCellDate(pCalendar);
  var vSelected = CSC_Selection(pCalendar);
  var vToday = PDP_Today(pCalendar);
  var vSpecial = PDP_GetAttrDate(pCalendar, 'Special');
  var vMin = PDP_GetAttrDate(pCalendar, 'Min'), vMax = PDP_GetAttrDate(pCalendar, 'Max');
  var vFirstDay = parseInt(PDP_Attr(pCalendar, 'FDOW', '0'), 10);
  var vSundayColumn = (7 - vFirstDay) % 7, vSaturdayColumn = 6 - vFirstDay;
  var vSelCss = PDP_Attr(pCalendar, 'SelCSS'), vOMCss = PDP_Attr(pCalendar, 'OMCSS');
  var vWeekendBack = PDP_Attr(pCalendar, 'WEBG');
  var vDayBorder = PDP_Attr(pCalendar, 'DCBrdC'), vOMBorder = PDP_Attr(pCalendar, 'OMDCBrdC');
  var vSides = PDP_Attr(pCalendar, 'DCBrdSd', '1');
  var vSpecialDatesId = PDP_Attr(pCalendar, 'SDId');
  var vHiddenRowB = false;
  var vSelectedCellId = '';
  var vDate = vFirst;
  for (var vRow = 0; vRow < 6; vRow++)
  {
    var vRowCell = PDP_GetById(vId + '_' + (vRow * 7 + 1));
    if (vRowCell == null)
      return;
    // Past the month's end the rows are hidden when other-month weeks are not shown.
    if (vRow > 0 && (vDate.getFullYear() * 12 + vDate.getMonth()) > (vView.getFullYear() * 12 + vView.getMonth())
      && PDP_Attr(pCalendar, 'OMWks', 'true') == 'false')
      vHiddenRowB = true;
    vRowCell.parentNode.style.display = vHiddenRowB ? 'none' : '';
    var vWeekCell = PDP_GetById(vId + '_WK' + vRow);
    if (vWeekCell != null && PDP_Attr(pCalendar, 'WkNm') == 'true')
    {
      var vRule = parseInt(PDP_Attr(pCalendar, 'WkNmRl', '0'), 10);
      var vWeek = CSC_WeekOfYear(vDate, vRule, vFirstDay);
      if (vWeek == 53 && CSC_WeekOfYear(new Date(vDate.getFullYear(), vDate.getMonth(), vDate.getDate() + 7), vRule, vFirstDay) == 2)
        vWeek = 1;
      vWeekCell.innerHTML = vWeek;
    }
    for (var vColumn = 0; vColumn < 7; vColumn++)
    {
      var vCell = PDP_GetById(vId + '_' + (vRow * 7 + vColumn + 1));
      var vMonthOffset = (vDate.getFullYear() * 12 + vDate.getMonth()) - (vView.getFullYear() * 12 + vView.getMonth());
      var vOutOfRangeB = (vMin != null && vDate < vMin) || (vMax != null && vDate > vMax);
      var vWeekendB = vColumn == vSundayColumn || vColumn == vSaturdayColumn;
      var vDayText = PDP_Attr(pCalendar, 'LZDays') == 'true' ? PDP_Pad(vDate.getDate(), 2) : String(vDate.getDate());
      var vClass = '', vBoldB = false, vColor = '', vBack = '', vTitle = '', vWeekendUseB = false;
      var vClickableB = true, vBlankB = false, vUnselectableSpecialB = false;
      var vFormat = PDP_Attr(pCalendar, 'DCFmt'), vLabel = '';
      if (vHiddenRowB)
      {
        vDayText = '';
        vClickableB = false;
        vBlankB = true;
      }
      else if (vOutOfRangeB)
      {
        vDayText = '&nbsp;';
        vClickableB = false;
        vBlankB = true;
      }
      else if (vMonthOffset != 0 && PDP_Attr(pCalendar, 'OMDays', 'true') == 'false')
      {
        vClass = vOMCss;
        vDayText = '&nbsp;';
        vClickableB = false;
        vBlankB = true;
      }
      else if (CSC_SameDay(vDate, vSelected))
      {
        if (CSC_SameDay(vDate, vToday))
        {
          vClass = PDP_Attr(pCalendar, 'SelTCSS');
          vBoldB = vClass == '';
        }
        else
          vClass = vSelCss;
        if (vSelCss == '')
          vBack = 'Gold';
        vSelectedCellId = vCell.id;
        vWeekendUseB = PDP_Attr(pCalendar, 'WEBGSelC') == 'true';
      }
      else if (CSC_SameDay(vDate, vToday))
      {
        vClass = PDP_Attr(pCalendar, 'TCSS');
        vBoldB = vClass == '';
        vWeekendUseB = PDP_Attr(pCalendar, 'WEBGTC') == 'true';
      }
      else if (PDP_Attr(pCalendar, 'SpCSS') != '' && CSC_SameDay(vDate, vSpecial))
      {
        vClass = PDP_Attr(pCalendar, 'SpCSS');
        vWeekendUseB = PDP_Attr(pCalendar, 'WEBGSpC') == 'true';
      }
      else if (vMonthOffset != 0)
      {
        vClass = vOMCss;
        if (vClass == '')
          vColor = 'Gray';
        vWeekendUseB = PDP_Attr(pCalendar, 'WEBGOM') == 'true';
      }
      else
      {
        vClass = PDP_Attr(pCalendar, 'WDCSS');
        vWeekendUseB = true;
      }
      if (CSC_SameDay(vDate, vSpecial))
        vTitle = PDP_Attr(pCalendar, 'SpDtTT');
      else if (CSC_SameDay(vDate, vToday))
        vTitle = PDP_Attr(pCalendar, 'TodayTT');
      if (vWeekendUseB && vWeekendBack != '' && vWeekendB)
        vBack = vWeekendBack;
      if (vSpecialDatesId != '' && !vOutOfRangeB && !vHiddenRowB && typeof SD_FindDate == 'function')
      {
        var vEntry = SD_FindDate(vSpecialDatesId, vDate);
        if (vEntry != null)
        {
          vTitle = vEntry.fLabel;
          vLabel = vEntry.fLabel;
          if (!vEntry.fSelectableB)
          {
            vUnselectableSpecialB = vClickableB;
            vClickableB = false;
          }
          if (vEntry.fFormatting != '')
            vFormat = vEntry.fFormatting;
          if (!CSC_SameDay(vDate, vSelected))
          {
            var vEntryClass = vMonthOffset == 0 ? vEntry.fCssClass : vEntry.fOMCssClass;
            if (vEntryClass != '')
              vClass = vEntryClass;
          }
        }
      }
      if (vBlankB)
      {
        vFormat = '';
        vTitle = '';
      }
      var vText = vDayText;
      if (vFormat != '')
        vText = vFormat.replace(/\{0\}/g, vDayText).replace(/\{1\}/g, vLabel).replace(/^\s+|\s+$/g, '');
      var vRole = 0;
      if (vOutOfRangeB)
        vRole = 14;
      else if (vHiddenRowB)
        vRole = 13;
      else if (!vClickableB)
        vRole = 12;
      else if (CSC_SameDay(vDate, vToday))
        vRole = 2;
      else if (vMonthOffset > 0)
        vRole = 11;
      else if (vMonthOffset < 0)
        vRole = 10;
      else if (vWeekendB)
        vRole = 1;
      vCell.className = vClass;
      vCell.innerHTML = vText;
      vCell.title = vTitle;
      vCell.setAttribute('CellRole', String(vRole));
      vCell.style.fontWeight = vBoldB ? 'bold' : 'normal';
      vCell.style.color = vColor;
      vCell.style.backgroundColor = vBack;
      CSC_SetBorders(vCell, vRole >= 10 && !vUnselectableSpecialB ? vOMBorder : vDayBorder, vRole >= 10 && !vUnselectableSpecialB,
        vSides, vRow, vColumn, vMonthOffset > 0 || vOutOfRangeB, vRole == 13);
      vDate = new Date(vDate.getFullYear(), vDate.getMonth(), vDate.getDate() + 1);
    }
  }
  pCalendar.setAttribute('SelectedCell', vSelectedCellId);
  CSC_RenderHeader(pCalendar, vView);
  CSC_RenderCurrentDate(pCalendar);
}

// The day cell borders (FillInMonth): sides 0 horizontal, 1 all, 2 vertical. Other-month cells
// draw the lines that their current-month neighbours do not.
function CSC_SetBorders(pCell, pColor, pOtherB, pSides, pRow, pColumn, pAfterB, pHiddenB)
{
  var vStyle = pCell.style;
  vStyle.border = '';
  if (pColor == '' || pHiddenB)
    return;
  var vLine = '1px solid ' + pColor;
  if (pOtherB)
  {
    if (pSides != '2')
    {
      if (pRow == 0)
        vStyle.borderTop = vLine;
      if (pSides == '0' || pAfterB)
        vStyle.borderBottom = vLine;
    }
    if (pSides != '0')
    {
      vStyle.borderLeft = vLine;
      if (pColumn == 6)
        vStyle.borderRight = vLine;
    }
  }
  else if (pSides == '2')
  {
    vStyle.borderLeft = vLine;
    if (pColumn == 6)
      vStyle.borderRight = vLine;
  }
  else if (pSides == '0')
  {
    vStyle.borderBottom = vLine;
    if (pRow == 0)
      vStyle.borderTop = vLine;
  }
  else
    vStyle.border = vLine;
}

// The month (and year) of the header, as FillInMonthHeader writes them.
function CSC_RenderHeader(pCalendar, pView)
{
  var vLabel = PDP_GetById(pCalendar.id + '_MonthYearLabel');
  if (vLabel == null)
    return;
  var vMonth = PDP_Names(PDP_Attr(pCalendar, 'AbbrevMonthNames') == 'true' ? 'PDP_AbbrevMonths' : 'PDP_Months')[pView.getMonth()];
  var vShowYear = PDP_Attr(pCalendar, 'ShowYear', 'rightofmonth');
  if (vShowYear == 'rightofmonth')
    vMonth += ' ' + pView.getFullYear();
  else if (vShowYear == 'leftofmonth')
    vMonth = pView.getFullYear() + ' ' + vMonth;
  else if (vShowYear == 'belowmonth' && PDP_GetById(pCalendar.id + '_YearLabel') != null)
    PDP_GetById(pCalendar.id + '_YearLabel').innerHTML = pView.getFullYear();
  vLabel.innerHTML = vMonth;
}

// The footer's current date, in the pattern CurDPat (CurDFmt 1 uses abbreviated names).
function CSC_RenderCurrentDate(pCalendar)
{
  var vLabel = PDP_GetById(pCalendar.id + '_CurrentDate');
  if (vLabel == null)
    return;
  var vSelected = CSC_Selection(pCalendar);
  vLabel.innerHTML = vSelected == null ? '' : PDP_FormatDate(vSelected, PDP_Attr(pCalendar, 'CurDPat', 'MM/dd/yyyy'), PDP_Attr(pCalendar, 'CurDFmt') == '1');
}

//---------------------------------------------------------------- notifying the page

// Runs OnSelChg and updates the control of C2UID: on every change when AChgN is true, and on
// Apply. A popup calendar then closes as SelChgC says.
function CSC_Notify(pCalendar, pApplyB)
{
  if (pApplyB || PDP_Attr(pCalendar, 'AChgN', 'true') == 'true')
  {
    var vTarget = PDP_GetById(PDP_Attr(pCalendar, 'C2UID'));
    if (vTarget != null)
    {
      var vSelected = CSC_Selection(pCalendar);
      var vText = vSelected == null ? '' : PDP_FormatDate(vSelected, PDP_Attr(pCalendar, 'DPC2U', 'MM/dd/yyyy'), PDP_Attr(pCalendar, 'DFC2U') == '1');
      if (/^(INPUT|TEXTAREA)$/i.test(vTarget.tagName))
        vTarget.value = vText;
      else
        vTarget.innerHTML = vText;
    }
    PDP_EvalScript(PDP_Attr(pCalendar, 'OnSelChg'));
  }
  var vCloses = PDP_Attr(pCalendar, 'SelChgC', 'no');
  if (pApplyB || vCloses == 'yes' || (vCloses == 'noapplycmd' && PDP_Attr(pCalendar, 'ApMd') != 'true'))
    CSC_ClosePopup(pCalendar);
}

function CSC_ClosePopup(pCalendar)
{
  var vIndex = PDP_StackIndex(pCalendar);
  if (vIndex >= 0)
    PDP_CloseFrom(vIndex);
}

// Selects a date (null for none) and shows pView, or the selection's month; with pNotifyB the
// page is told. The date text boxes use it to load their date.
function CSC_Select(pCalendar, pDate, pNotifyB, pView)
{
  CSC_SetSelection(pCalendar, pDate);
  if (pView || pDate)
    CSC_SetView(pCalendar, pView ? pView : pDate);
  CSC_Render(pCalendar);
  if (pNotifyB)
    CSC_Notify(pCalendar, false);
}

//---------------------------------------------------------------- functions the server calls

function CSC_Initialize(pCalId, pInitiallyVisible)
{
  var vCalendar = PDP_GetById(pCalId);
  if (vCalendar == null)
    return;
  var vWeekRows = PDP_GetById(vCalendar.id + '_WeekRows');
  if (vWeekRows != null)
  {
    if (vWeekRows.tabIndex < 0 || vWeekRows.getAttribute('tabindex') == null)
      vWeekRows.tabIndex = 0;
    PDP_AttachEvent(vWeekRows, 'keydown', function (pEvent) { return CSC_OnKeyDown(vCalendar, pEvent || window.event); });
    PDP_AttachEvent(vWeekRows, 'keypress', function (pEvent) { return CSC_OnKeyPress(vCalendar, pEvent || window.event); });
  }
  vCalendar.fCalendarB = true;
  if (PDP_Attr(vCalendar, 'FC', 'true') == 'false')
    CSC_AttachCellHandlers(vCalendar);
  if (pInitiallyVisible)
    CSC_RenderCurrentDate(vCalendar);
  PDP_SetAttr(vCalendar, 'Inited', 'true');
}

// The day-cell handlers that the server leaves out when FC is false.
function CSC_AttachCellHandlers(pCalendar)
{
  var vFirstDay = parseInt(PDP_Attr(pCalendar, 'FDOW', '0'), 10);
  var vHoverB = PDP_Attr(pCalendar, 'MOFC') != '' || PDP_Attr(pCalendar, 'MOBdrC') != '';
  for (var i = 1; i <= 42; i++)
  {
    var vCell = PDP_GetById(pCalendar.id + '_' + i);
    if (vCell == null)
      return;
    var vColumn = (i - 1) % 7;
    vCell.setAttribute('WkE', (vColumn == (7 - vFirstDay) % 7 || vColumn == 6 - vFirstDay) ? 'true' : 'false');
    vCell.onclick = CSC_MakeCellHandler(pCalendar.id, vCell.id, 'click');
    vCell.onfocus = CSC_MakeCellHandler(pCalendar.id, vCell.id, 'focus');
    if (vHoverB)
    {
      vCell.onmouseover = CSC_MakeCellHandler(pCalendar.id, vCell.id, 'over');
      vCell.onmouseout = CSC_MakeCellHandler(pCalendar.id, vCell.id, 'out');
    }
  }
}

function CSC_MakeCellHandler(pCalId, pCellId, pKind)
{
  return function ()
  {
    if (pKind == 'click')
      CSC_ChangeDay(pCalId, pCellId, true);
    else if (pKind == 'focus')
      CSC_FocusOnCalendar(pCalId);
    else if (pKind == 'over')
      CSC_MouseOverEffect(pCalId, pCellId, false);
    else
      CSC_MouseOutEffect(pCellId);
  };
}

function CSC_FillInMonth(pCalId)
{
  var vCalendar = PDP_GetById(pCalId);
  if (vCalendar != null)
    CSC_Render(vCalendar);
}

// Whether the calendar is ready; otherwise the message is shown (unless it is empty).
function CSC_TestInitializing(pCalId, pTooEarlyMessage)
{
  var vCalendar = PDP_GetById(pCalId);
  if (vCalendar != null && PDP_Attr(vCalendar, 'Inited') == 'true')
    return true;
  if (pTooEarlyMessage)
    alert(pTooEarlyMessage);
  return false;
}

// A click on a day cell selects its date.
function CSC_ChangeDay(pCalId, pCellId, pFlag)
{
  var vCalendar = PDP_GetById(pCalId);
  var vCell = PDP_GetById(pCellId);
  if (vCalendar == null || vCell == null)
    return;
  var vRole = parseInt(vCell.getAttribute('CellRole'), 10) || 0;
  if (vRole >= 12)
    return;
  var vIndex = parseInt(pCellId.substring(pCellId.lastIndexOf('_') + 1), 10);
  var vFirst = CSC_FirstCellDate(vCalendar);
  var vDate = new Date(vFirst.getFullYear(), vFirst.getMonth(), vFirst.getDate() + vIndex - 1);
  CSC_Select(vCalendar, vDate, true, (vRole == 10 || vRole == 11) ? vDate : CSC_View(vCalendar));
}

function CSC_MouseOverEffect(pCalId, pCellId, pDisableHighlight)
{
  var vCalendar = PDP_GetById(pCalId);
  var vCell = PDP_GetById(pCellId);
  if (vCalendar == null || vCell == null || (parseInt(vCell.getAttribute('CellRole'), 10) || 0) >= 12)
    return;
  vCell.fSavedColor = vCell.style.color;
  vCell.fSavedBorderColor = vCell.style.borderColor;
  if (PDP_Attr(vCalendar, 'MOFC') != '')
    vCell.style.color = PDP_Attr(vCalendar, 'MOFC');
  if (PDP_Attr(vCalendar, 'MOBdrC') != '')
    vCell.style.borderColor = PDP_Attr(vCalendar, 'MOBdrC');
}

function CSC_MouseOutEffect(pCellId)
{
  var vCell = PDP_GetById(pCellId);
  if (vCell == null || vCell.fSavedColor == null)
    return;
  vCell.style.color = vCell.fSavedColor;
  vCell.style.borderColor = vCell.fSavedBorderColor;
  vCell.fSavedColor = null;
}

function CSC_FocusOnCalendar(pCalId)
{
  var vWeekRows = PDP_GetById(PDP_ToClientId(pCalId) + '_WeekRows');
  if (vWeekRows != null && vWeekRows.focus)
  {
    try { vWeekRows.focus(); } catch (e) {}
  }
}

function CSC_ShowToday(pCalId, pFlag)
{
  var vCalendar = PDP_GetById(pCalId);
  if (vCalendar != null)
    CSC_Select(vCalendar, PDP_Today(vCalendar), true);
}

function CSC_ShowSpecial(pCalId, pFlag)
{
  var vCalendar = PDP_GetById(pCalId);
  var vSpecial = PDP_GetAttrDate(vCalendar, 'Special');
  if (vCalendar != null && vSpecial != null)
    CSC_Select(vCalendar, vSpecial, true);
}

// Clears the selection and keeps the month in view.
function CSC_SetNoSelection(pCalId, pFlag1, pFlag2)
{
  var vCalendar = PDP_GetById(pCalId);
  if (vCalendar != null)
    CSC_Select(vCalendar, null, true);
}

function CSC_ShowSelection(pCalId, pFlag)
{
  var vCalendar = PDP_GetById(pCalId);
  var vSelected = vCalendar ? CSC_Selection(vCalendar) : null;
  if (vSelected != null)
  {
    CSC_SetView(vCalendar, vSelected);
    CSC_Render(vCalendar);
  }
}

// Commits the selection: the page is told, and a popup calendar closes.
function CSC_Apply(pCalId)
{
  var vCalendar = PDP_GetById(pCalId);
  if (vCalendar != null)
    CSC_Notify(vCalendar, true);
}

function CSC_OnClickMonthChangeCommands(pCalId, pCellId, pMonthCount)
{
  CSC_ViewMonthByCount(pCalId, pMonthCount);
  CSC_FocusOnCalendar(pCalId);
}

function CSC_ViewMonthByCount(pCalId, pMonths)
{
  var vCalendar = PDP_GetById(pCalId);
  if (vCalendar == null)
    return;
  var vView = CSC_View(vCalendar);
  CSC_SetView(vCalendar, new Date(vView.getFullYear(), vView.getMonth() + pMonths, 1));
  CSC_Render(vCalendar);
}

// A suggested special date of the menu; pMonth is 0-11.
function CSC_SetDate(pCalId, pYear, pMonth, pDay, pFlagA, pFlagB)
{
  var vCalendar = PDP_GetById(pCalId);
  if (vCalendar != null)
    CSC_Select(vCalendar, new Date(pYear, pMonth, pDay), true);
}

// Loads the month in view into the header's month/year picker.
function CSC_OnPopupMonthYearPicker(pCalId, pPickerId)
{
  var vCalendar = PDP_GetById(pCalId);
  var vPicker = PDP_GetById(pPickerId);
  if (vCalendar == null || vPicker == null || typeof MYP_SetSelection != 'function')
    return;
  var vView = CSC_View(vCalendar);
  MYP_SetSelection(vPicker, vView.getFullYear(), vView.getMonth() + 1);
}

// Shows the month (1-12) and year chosen in the picker. The selection stays.
function CSC_TransferMonthYearToCalendar(pCalId, pPickerId)
{
  var vCalendar = PDP_GetById(pCalId);
  var vPickerId = PDP_ToClientId(pPickerId);
  if (vCalendar == null || PDP_GetById(vPickerId + '_Month') == null)
    return;
  var vMonth = parseInt(PDP_GetById(vPickerId + '_Month').value, 10);
  var vYear = parseInt(PDP_GetById(vPickerId + '_Year').value, 10);
  if (!vMonth || !vYear)
    return;
  CSC_SetView(vCalendar, new Date(vYear, vMonth - 1, 1));
  CSC_Render(vCalendar);
}

//---------------------------------------------------------------- keyboard

// Runs a command id of CmdKeys (ClientCommands).
function CSC_RunCommand(pCalendar, pCommand)
{
  var vId = pCalendar.id;
  var vJump = parseInt(PDP_Attr(pCalendar, 'JBy', '12'), 10) || 12;
  switch (pCommand)
  {
    case 12: CSC_ViewMonthByCount(vId, -1); break;
    case 13: CSC_ViewMonthByCount(vId, 1); break;
    case 34: CSC_ViewMonthByCount(vId, -vJump); break;
    case 35: CSC_ViewMonthByCount(vId, vJump); break;
    case 2: CSC_ShowToday(vId, true); break;
    case 3: CSC_ShowSpecial(vId, true); break;
    case 32: CSC_SetNoSelection(vId, false, true); break;
    case 33: CSC_ShowSelection(vId, true); break;
    case 30: CSC_Apply(vId); break;
    case 31: PDP_ClosePopup(); break;
    case 21: PDP_OpenContextMenu(vId); break;
    case 14:
      CSC_OnPopupMonthYearPicker(vId, vId + '_MYP_PN');
      PDP_OpenPopup(vId + '_MYP_TG', vId + '_MYP_PN', false);
      break;
  }
}

// The arrow keys move the selection by a day or a week; at the month's border they stop
// (mode 1) or change the month (mode 2).
function CSC_MoveSelection(pCalendar, pDays, pMode)
{
  if (pMode == 0)
    return false;
  var vView = CSC_View(pCalendar);
  var vSelected = CSC_Selection(pCalendar);
  var vFrom = vSelected != null && vSelected.getMonth() == vView.getMonth() && vSelected.getFullYear() == vView.getFullYear() ? vSelected : null;
  var vDate = vFrom == null ? new Date(vView.getFullYear(), vView.getMonth(), 1)
    : new Date(vFrom.getFullYear(), vFrom.getMonth(), vFrom.getDate() + pDays);
  if (vDate.getMonth() != vView.getMonth() && pMode == 1)
    return true;
  var vMin = PDP_GetAttrDate(pCalendar, 'Min'), vMax = PDP_GetAttrDate(pCalendar, 'Max');
  if ((vMin != null && vDate < vMin) || (vMax != null && vDate > vMax))
    return true;
  if (typeof SD_FindDate == 'function' && PDP_Attr(pCalendar, 'SDId') != '')
  {
    var vEntry = SD_FindDate(PDP_Attr(pCalendar, 'SDId'), vDate);
    if (vEntry != null && !vEntry.fSelectableB)
      return true;
  }
  CSC_Select(pCalendar, vDate, true);
  return true;
}

function CSC_OnKeyDown(pCalendar, pEvent)
{
  var vCommand = PDP_MatchKeyDown(PDP_Attr(pCalendar, 'CmdKeys'), pEvent);
  if (vCommand != 0)
  {
    CSC_RunCommand(pCalendar, vCommand);
    return PDP_CancelEvent(pEvent);
  }
  var vLeftRight = parseInt(PDP_Attr(pCalendar, 'LRMd', '2'), 10);
  var vUpDown = parseInt(PDP_Attr(pCalendar, 'UDMd', '1'), 10);
  var vHandledB = false;
  switch (pEvent.keyCode)
  {
    case 37: vHandledB = CSC_MoveSelection(pCalendar, -1, vLeftRight); break;
    case 39: vHandledB = CSC_MoveSelection(pCalendar, 1, vLeftRight); break;
    case 38: vHandledB = CSC_MoveSelection(pCalendar, -7, vUpDown); break;
    case 40: vHandledB = CSC_MoveSelection(pCalendar, 7, vUpDown); break;
  }
  return vHandledB ? PDP_CancelEvent(pEvent) : true;
}

function CSC_OnKeyPress(pCalendar, pEvent)
{
  var vCommand = PDP_MatchKeyPress(PDP_Attr(pCalendar, 'CmdKeys'), pEvent);
  if (vCommand == 0)
    return true;
  CSC_RunCommand(pCalendar, vCommand);
  return PDP_CancelEvent(pEvent);
}

// While a popup calendar is the top popup, keys typed outside the text fields go to it.
function CSC_DocumentKey(pEvent)
{
  pEvent = pEvent || window.event;
  var vCalendar = PDP_TopPopup();
  var vTarget = pEvent.target || pEvent.srcElement;
  if (vCalendar == null || !vCalendar.fCalendarB || PDP_IsInside(vTarget, vCalendar)
    || (vTarget && /^(INPUT|TEXTAREA|SELECT)$/i.test(vTarget.tagName)))
    return true;
  return pEvent.type == 'keydown' ? CSC_OnKeyDown(vCalendar, pEvent) : CSC_OnKeyPress(vCalendar, pEvent);
}
PDP_AttachEvent(document, 'keydown', CSC_DocumentKey);
PDP_AttachEvent(document, 'keypress', CSC_DocumentKey);

// DateTextBox.js
// DateTextBox, AnniversaryTextBox and MonthYearTextBox: parsing and writing dates as the server
// does (BaseDateTextBox.CleanupDateValue and DateTimeToString), the command keys, the context
// menu commands, the range partner and the popup calendar or month/year picker. Needs
// PDP_Globals.js.

//---------------------------------------------------------------- the date rules

// The parts of the box's date pattern, such as ['MM','DD','YYYY'].
function DTB_Order(pBox)
{
  var vOrder = PDP_Attr(pBox, 'DateOrder', 'M D YYYY').split(' ');
  var vParts = new Array();
  for (var i = 0; i < vOrder.length; i++)
    if (vOrder[i] != '')
      vParts[vParts.length] = vOrder[i];
  return vParts;
}

function DTB_Sep(pBox)
{
  return PDP_Attr(pBox, 'DSep', '/').charAt(0) || '/';
}

// Whether the box has a day part (a MonthYearTextBox has none).
function DTB_HasPart(pBox, pLetter)
{
  return PDP_Attr(pBox, 'DateOrder', 'M D YYYY').indexOf(pLetter) >= 0;
}

// Inserts the separators into text without any, as AutoFillInDateSeparators does: "82504" in
// M/D/Y order gives "8/25/04".
function DTB_FillInSeparators(pBox, pText)
{
  var vParts = DTB_Order(pBox);
  var vAlphas = 0;
  var vPassedLetters = false;
  for (var j = 0; j < pText.length; j++)
  {
    if (/[A-Za-z]/.test(pText.charAt(j)))
    {
      vAlphas++;
      vPassedLetters = true;
    }
    else if (vPassedLetters)
      break;
  }
  var vLengths = new Array();
  for (var i = 0; i < vParts.length; i++)
  {
    var vLetter = vParts[i].charAt(0);
    vLengths[i] = 0;
    if (vLetter == 'D')
      vLengths[i] = 2;
    else if (vLetter == 'M')
      vLengths[i] = vAlphas != 0 ? vAlphas : (pText.length % 2 == 0 ? 2 : 1);
    else if (vLetter == 'Y')
    {
      if (vParts.length == 3)
      {
        if (pText.length >= 5)
          vLengths[i] = pText.length >= 7 ? 4 : 2;
      }
      else
        vLengths[i] = pText.length >= 5 ? 4 : 2;
    }
  }
  var vSep = DTB_Sep(pBox);
  var vLastPos = 0;
  for (i = 0; i < vParts.length - 1; i++)
  {
    if (vLengths[i] != 0)
    {
      vLastPos += vLengths[i];
      if (vLastPos < pText.length)
        pText = pText.substring(0, vLastPos) + vSep + pText.substring(vLastPos);
      vLastPos++;
    }
  }
  return pText;
}

// The month of a text part: a number, or a month name matched by prefix both ways, the first
// month in calendar order winning. 0 when it is neither.
function DTB_MonthNumber(pText)
{
  if (/^\d/.test(pText))
    return /^\d+$/.test(pText) ? parseInt(pText, 10) : 0;
  var vText = pText.toUpperCase();
  var vMonths = PDP_Names('PDP_AbbrevMonths');
  for (var i = 0; i < vMonths.length && i < 12; i++)
  {
    var vMonth = String(vMonths[i]).toUpperCase();
    if (vMonth.length == 0)
      continue;
    if (vText.length >= vMonth.length ? vText.indexOf(vMonth) == 0 : vMonth.indexOf(vText) == 0)
      return i + 1;
  }
  return 0;
}

// Parses the text as the server's CleanupDateValue does. Returns a Date, null for empty text,
// or false when the text is not a valid date.
function DTB_Parse(pBox, pText)
{
  var vText = String(pText).replace(/^\s+|\s+$/g, '');
  if (vText == '')
    return null;
  var vParser = DTB_Parser(pBox);
  if (vParser != null)
  {
    var vParsed = vParser(pBox, vText, DTB_LastDate(pBox));
    if (vParsed != null && vParsed !== false)
      return vParsed;
  }
  var vSep = DTB_Sep(pBox);
  if (vText.length > 2 && vText.indexOf(vSep) < 0)
    vText = DTB_FillInSeparators(pBox, vText);
  var vToday = PDP_Today(pBox);
  var vParts = DTB_Order(pBox);
  var vTexts = vText.split(vSep);
  var vYear = 0, vMonth = 0, vDay = 0;
  var vIndex = 0;
  for (var i = 0; i < vParts.length && vIndex < vTexts.length; i++)
  {
    var vPart = vTexts[vIndex];
    var vLetter = vParts[i].charAt(0);
    if (vLetter == 'D')
    {
      if (!/^\s*\d+\s*$/.test(vPart))
        return false;
      vDay = parseInt(vPart, 10);
      if (vDay <= 0)
        return false;
      vIndex++;
    }
    else if (vLetter == 'M' && vMonth == 0)
    {
      vMonth = vPart == '' ? vToday.getMonth() + 1 : DTB_MonthNumber(vPart);
      if (vMonth < 1 || vMonth > 12)
        return false;
      vIndex++;
    }
    else if (vLetter == 'Y' && vYear == 0)
    {
      if (vPart == '')
        vYear = vToday.getFullYear();
      else
      {
        if (!/^\s*\d+\s*$/.test(vPart))
          return false;
        vYear = parseInt(vPart, 10);
      }
      if (vYear > 9999)
        return false;
      if (vYear < 100)
      {
        var vBreak = parseInt(PDP_Attr(pBox, 'CntBrk', '50'), 10);
        vYear += (vBreak == 0 || vYear < vBreak) ? 2000 : 1900;
      }
      vIndex++;
    }
  }
  if (vYear == 0)
    vYear = vToday.getFullYear();
  if (vMonth == 0)
    vMonth = vToday.getMonth() + 1;
  if (vDay == 0)
    vDay = DTB_HasPart(pBox, 'D') ? vToday.getDate() : 1;
  var vDate = new Date(vYear, vMonth - 1, vDay);
  vDate.setFullYear(vYear);
  if (vDate.getMonth() != vMonth - 1 || vDate.getDate() != vDay)
    return false;
  return vDate;
}

// Writes a date in the box's pattern, as DateTimeToString does.
function DTB_Format(pBox, pDate)
{
  if (pDate == null)
    return '';
  var vParts = DTB_Order(pBox);
  var vNamesB = PDP_Attr(pBox, 'MonthNames', '0') == '2';
  var vTexts = new Array();
  for (var i = 0; i < vParts.length; i++)
  {
    var vPart = vParts[i];
    var vLetter = vPart.charAt(0);
    if (vLetter == 'D')
      vTexts[i] = PDP_Pad(pDate.getDate(), vPart.length);
    else if (vLetter == 'M')
      vTexts[i] = vNamesB ? String(PDP_Names('PDP_AbbrevMonths')[pDate.getMonth()]).toUpperCase() : PDP_Pad(pDate.getMonth() + 1, vPart.length);
    else if (vLetter == 'Y')
      vTexts[i] = vPart.length <= 2 ? PDP_Pad(pDate.getFullYear() % 100, 2) : PDP_Pad(pDate.getFullYear(), 4);
  }
  return vTexts.join(DTB_Sep(pBox));
}

function DTB_Min(pBox)
{
  return PDP_GetAttrDate(pBox, 'Min');
}

function DTB_Max(pBox)
{
  return PDP_GetAttrDate(pBox, 'Max');
}

// Brings a date into the box's min/max range.
function DTB_Clamp(pBox, pDate)
{
  var vMin = DTB_Min(pBox), vMax = DTB_Max(pBox);
  if (vMin != null && pDate < vMin)
    return vMin;
  if (vMax != null && pDate > vMax)
    return vMax;
  return pDate;
}

function DTB_AddDays(pDate, pDays)
{
  return new Date(pDate.getFullYear(), pDate.getMonth(), pDate.getDate() + pDays);
}

// The client parser that DTB_Init installed: a function (box, text, lastDate) returning a Date,
// or null when it does not handle the text.
function DTB_Parser(pBox)
{
  if (!pBox.fParserName || typeof window[pBox.fParserName] != 'function')
    return null;
  return window[pBox.fParserName];
}

function DTB_LastDate(pBox)
{
  var vTicks = parseFloat(PDP_Attr(pBox, 'LastDate', '0'));
  return vTicks ? new Date(vTicks) : null;
}

//---------------------------------------------------------------- change processing

// Cleans up the text, checks the range, keeps the range partner apart, updates a linked
// calendar or picker and calls the page's function. Returns whether the date is valid.
function DTB_Change(pBox)
{
  var vDate = DTB_Parse(pBox, pBox.value);
  if (vDate === false)
  {
    PDP_ShowError(pBox, PDP_Attr(pBox, 'InvalidMsg'));
    return false;
  }
  pBox.value = DTB_Format(pBox, vDate);
  PDP_SetAttr(pBox, 'LastText', pBox.value);
  PDP_SetAttr(pBox, 'LastDate', vDate == null ? '0' : String(vDate.getTime()));
  var vMin = DTB_Min(pBox), vMax = DTB_Max(pBox);
  if (vDate != null && ((vMin != null && vDate < vMin) || (vMax != null && vDate > vMax)))
  {
    PDP_ShowError(pBox, PDP_Attr(pBox, 'OutOfRangeMsg'));
    return false;
  }
  PDP_ShowError(pBox, null);
  if (vDate != null)
    DTB_KeepRange(pBox, vDate);
  DTB_UpdateLinked(pBox, vDate);
  var vFunction = PDP_Attr(pBox, 'OCFN');
  if (vFunction != '' && typeof window[vFunction] == 'function')
    window[vFunction](pBox.id);
  return true;
}

// Keeps at least RngMD days between the start and the end of a range: a change of one box
// moves the other one.
function DTB_KeepRange(pBox, pDate)
{
  var vStart = PDP_GetById(PDP_Attr(pBox, 'RngSId'));
  var vEnd = PDP_GetById(PDP_Attr(pBox, 'RngEId'));
  if (vEnd != null)
  {
    var vMinDays = parseInt(PDP_Attr(pBox, 'RngMD', '0'), 10) || 0;
    var vEndDate = DTB_Parse(vEnd, vEnd.value);
    if (vEndDate && vEndDate < DTB_AddDays(pDate, vMinDays))
      DTB_SetValue(vEnd, DTB_AddDays(pDate, vMinDays));
  }
  else if (vStart != null)
  {
    var vStartMinDays = parseInt(PDP_Attr(vStart, 'RngMD', PDP_Attr(pBox, 'RngMD', '0')), 10) || 0;
    var vStartDate = DTB_Parse(vStart, vStart.value);
    if (vStartDate && DTB_AddDays(vStartDate, vStartMinDays) > pDate)
      DTB_SetValue(vStart, DTB_AddDays(pDate, -vStartMinDays));
  }
}

// Shows the new date in the calendar (OCalId) or month/year picker (OMYPId) that the box is
// linked to.
function DTB_UpdateLinked(pBox, pDate)
{
  var vCalendar = PDP_GetById(PDP_Attr(pBox, 'OCalId'));
  if (vCalendar != null && typeof CSC_Select == 'function')
    CSC_Select(vCalendar, pDate, false);
  var vPicker = PDP_GetById(PDP_Attr(pBox, 'OMYPId'));
  if (vPicker != null && typeof MYP_SetSelection == 'function')
    MYP_SetSelection(vPicker, pDate ? pDate.getFullYear() : 0, pDate ? pDate.getMonth() + 1 : 0);
}

// Writes a date (or null for empty) that a command or another control gave, runs the change
// processing and marks the box Dirty, so that leaving it submits the change.
function DTB_SetValue(pBox, pDate)
{
  pBox.value = DTB_Format(pBox, pDate);
  DTB_Change(pBox);
  PDP_SetAttr(pBox, 'Dirty', 'true');
}

// Writes a date and raises the box's change handling, its postback included, as leaving the box
// after a command does.
function DTB_SetAndSubmit(pBox, pDate)
{
  pBox.value = DTB_Format(pBox, pDate);
  PDP_SetAttr(pBox, 'Dirty', 'true');
  PDP_BoxBlur(pBox.id, false, DTB_Change);
}

// The box's date, or today when it is empty or invalid.
function DTB_CurrentOrToday(pBox)
{
  var vDate = DTB_Parse(pBox, pBox.value);
  return vDate ? vDate : PDP_Today(pBox);
}

//---------------------------------------------------------------- events

function DTB_OnKeyDown(pId, pPopupId, pEvent)
{
  return PDP_BoxKey(pId, pEvent, false, function (pBox, pCommand) { DTB_RunCommand(pBox, pPopupId, pCommand); });
}

// The box's date separator is typed, though it is also a help key.
function DTB_OnKeyPress(pId, pPopupId, pEvent)
{
  var vBox = PDP_GetById(pId);
  if (vBox != null && PDP_EventChar(pEvent || window.event) == DTB_Sep(vBox))
    return true;
  return PDP_BoxKey(pId, pEvent, true, function (pBox, pCommand) { DTB_RunCommand(pBox, pPopupId, pCommand); }, DTB_KeyAllowed);
}

// Digits and the separator may be typed; letters when month names are taken, and the characters
// of ExtFilter when a client parser is installed.
function DTB_KeyAllowed(pBox, pChar)
{
  if (/\d/.test(pChar) || pChar == DTB_Sep(pBox))
    return true;
  if (/[A-Za-z]/.test(pChar) && PDP_Attr(pBox, 'MonthNames', '0') != '0')
    return true;
  return DTB_Parser(pBox) != null && PDP_Attr(pBox, 'ExtFilter').indexOf(pChar) >= 0;
}

// Runs a command id of CmdKeys (BaseDateTextBox.CreateKeyboardCommands).
function DTB_RunCommand(pBox, pPopupId, pCommand)
{
  var vId = pBox.id;
  if (pCommand == 20 || pCommand == 22)
  {
    if (PDP_Editable(pBox) || (pBox.readOnly && !pBox.disabled && PDP_Attr(pBox, 'ROPU') == 'true'))
      DTB_ClickToggle(pPopupId);
    return;
  }
  if (pCommand == 21)
  {
    PDP_OpenContextMenu(vId);
    return;
  }
  if (!PDP_Editable(pBox))
    return;
  switch (pCommand)
  {
    case 1: DTB_IncDate(vId, false); break;
    case 2: DTB_IncDate(vId, true); break;
    case 3: DTB_AddMonth(vId, -1); break;
    case 4: DTB_AddMonth(vId, 1); break;
    case 5: DTB_AddMonth(vId, -12); break;
    case 6: DTB_AddMonth(vId, 12); break;
    case 10: DTB_AssignToday(vId); break;
    case 14: DTB_AssignSpecialDate(vId); break;
  }
}

// Opens a popup as a click on its toggle does, so that shared calendars work too.
function DTB_ClickToggle(pPopupId)
{
  var vToggle = PDP_GetById(PDP_ToClientId(pPopupId) + '_TG');
  if (vToggle == null)
    return;
  if (vToggle.click)
    vToggle.click();
  else if (vToggle.onclick)
    vToggle.onclick();
}

function DTB_OnFocus(pId, pStatusText)
{
  PDP_BoxFocus(pId, pStatusText);
}

function DTB_OnBlur(pId, pFlag)
{
  PDP_BoxBlur(pId, pFlag, DTB_Change);
}

// Returns true when the page may post back: the date is valid.
function DTB_OnChange(pId)
{
  var vBox = PDP_GetById(pId);
  if (vBox == null)
    return true;
  PDP_SetAttr(vBox, 'Dirty', 'false');
  return DTB_Change(vBox);
}

// Installs the page's client parser, the function named pParserFunctionName.
function DTB_Init(pId, pParserFunctionName)
{
  var vBox = PDP_GetById(pId);
  if (vBox != null)
    vBox.fParserName = pParserFunctionName;
}

//---------------------------------------------------------------- commands

function DTB_AssignToday(pId)
{
  var vBox = PDP_GetById(pId);
  if (PDP_Editable(vBox))
    DTB_SetValue(vBox, PDP_Today(vBox));
}

function DTB_AssignSpecialDate(pId)
{
  var vBox = PDP_GetById(pId);
  var vSpecial = PDP_GetAttrDate(vBox, 'Special');
  if (PDP_Editable(vBox) && vSpecial != null)
    DTB_SetValue(vBox, vSpecial);
}

function DTB_IncDate(pId, pForward)
{
  var vBox = PDP_GetById(pId);
  if (PDP_Editable(vBox))
    DTB_SetValue(vBox, DTB_Clamp(vBox, DTB_AddDays(DTB_CurrentOrToday(vBox), pForward ? 1 : -1)));
}

// Adds whole months, keeping the day within the new month.
function DTB_AddMonth(pId, pMonths)
{
  var vBox = PDP_GetById(pId);
  if (!PDP_Editable(vBox))
    return;
  var vDate = DTB_CurrentOrToday(vBox);
  var vMonth = vDate.getMonth() + pMonths;
  var vLastDay = new Date(vDate.getFullYear(), vMonth + 1, 0).getDate();
  DTB_SetValue(vBox, DTB_Clamp(vBox, new Date(vDate.getFullYear(), vMonth, Math.min(vDate.getDate(), vLastDay))));
}

function DTB_PopupTheCalendar(pId, pPopupId)
{
  DTB_ClickToggle(pPopupId);
}

// Prepares the popup calendar of the box: its selection and month from the box's date.
// Returns false to keep the popup closed.
function DTB_OnPopup(pId, pPopupId)
{
  var vBox = PDP_GetById(pId);
  if (vBox == null || vBox.disabled || (vBox.readOnly && PDP_Attr(vBox, 'ROPU') != 'true'))
    return false;
  var vCalendar = PDP_GetById(PDP_Attr(vBox, 'SharedCalId') || (PDP_ToClientId(pPopupId) + '_PN'));
  if (vCalendar == null)
    return false;
  vCalendar.fTargetBoxId = vBox.id;
  var vDate = DTB_Parse(vBox, vBox.value);
  if (typeof CSC_Select == 'function')
    CSC_Select(vCalendar, vDate ? vDate : null, false, vDate ? vDate : PDP_Today(vBox));
  return true;
}

// Writes the calendar's selection to the box (pDtbId, or the box that opened the popup).
function DTB_TransferCalendarToTextBox(pDtbId, pCalId)
{
  var vCalendarId = PDP_ToClientId(pCalId);
  var vCalendar = PDP_GetById(vCalendarId);
  var vBox = PDP_GetById(pDtbId ? pDtbId : (vCalendar ? vCalendar.fTargetBoxId : ''));
  if (vBox == null)
    return;
  var vDay = parseInt(PDP_GetById(vCalendarId + '_Day').value, 10);
  var vDate = null;
  if (vDay)
    vDate = new Date(parseInt(PDP_GetById(vCalendarId + '_Year').value, 10), parseInt(PDP_GetById(vCalendarId + '_Month').value, 10), vDay);
  DTB_SetAndSubmit(vBox, vDate);
}

// A suggested special date of the context menu; pMonth is 1-12.
function DTB_SetDateYMD(pId, pYear, pMonth, pDay, pFlag)
{
  var vBox = PDP_GetById(pId);
  if (PDP_Editable(vBox))
    DTB_SetValue(vBox, new Date(pYear, pMonth - 1, pDay));
}

// A date of the QuickDateMenu, or null to clear the box.
function DTB_SetDateValue(pId, pDate, pFlag)
{
  var vBox = PDP_GetById(pId);
  if (vBox != null)
    DTB_SetValue(vBox, pDate);
}

// The DateTextBoxValidator's client check: empty, or a date by the box's rules.
function DTB_ValidatorEvaluateIsValid(pValidator)
{
  var vBox = PDP_GetById(pValidator.controltovalidate);
  return vBox == null || DTB_Parse(vBox, vBox.value) !== false;
}

//---------------------------------------------------------------- MonthYearTextBox

// Loads the box's month and year into its popup picker. Returns false to keep it closed.
function MYTB_OnPopup(pMytbId, pPopupId)
{
  var vBox = PDP_GetById(pMytbId);
  if (vBox == null || vBox.disabled || (vBox.readOnly && PDP_Attr(vBox, 'ROPU') != 'true'))
    return false;
  var vPicker = PDP_GetById(PDP_ToClientId(pPopupId) + '_PN');
  var vDate = DTB_Parse(vBox, vBox.value);
  if (vPicker != null && typeof MYP_SetSelection == 'function')
    MYP_SetSelection(vPicker, vDate ? vDate.getFullYear() : 0, vDate ? vDate.getMonth() + 1 : 0);
  return true;
}

function MYTB_PopupThePicker(pMytbId, pPopupId)
{
  DTB_ClickToggle(pPopupId);
}

// Writes the picker's month (1-12) and year to the box. The box stays as it is until the picker
// holds both.
function MYTB_TransferMonthYearToTextBox(pMytbId, pPickerId)
{
  var vBox = PDP_GetById(pMytbId);
  var vPickerId = PDP_ToClientId(pPickerId);
  if (vBox == null || PDP_GetById(vPickerId + '_Month') == null)
    return;
  var vMonth = parseInt(PDP_GetById(vPickerId + '_Month').value, 10);
  var vYear = parseInt(PDP_GetById(vPickerId + '_Year').value, 10);
  if (!vMonth || !vYear)
    return;
  DTB_SetAndSubmit(vBox, new Date(vYear, vMonth - 1, 1));
}

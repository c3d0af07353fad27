// TimeTextBox.js
// TimeOfDayTextBox and DurationTextBox: parsing and writing times as the server does
// (BaseTimeTextBox.GetCleanedUpTimeString and TimeSpanToString), rounding, min/max, the command
// keys, the arrow buttons with auto-repeat, a time of day rolling its DateTextBox (DTBId) past
// midnight, and the three time validators. Times are held in seconds. Needs PDP_Globals.js; uses
// DateTextBox.js for the linked date.

var gTMTB_Timer = null;

// A TimeOfDayTextBox carries DTBId (empty when it has no date); a DurationTextBox does not.
function TMTB_IsTimeOfDay(pBox)
{
  return PDP_GetAttr(pBox, 'DTBId') != null;
}

// Parses the text as GetCleanedUpTimeString does. Returns the seconds, null for empty text, or
// false when the text is not a valid time.
function TMTB_Parse(pBox, pText)
{
  var vText = String(pText).replace(/^\s+|\s+$/g, '').toUpperCase();
  var vPM = PDP_Attr(pBox, 'PM').toUpperCase();
  var vIsPMB = vPM.length > 0 && vText.indexOf(vPM) >= 0;
  var vSep = PDP_Attr(pBox, 'TSep', ':').charAt(0) || ':';
  var vDecimalB = vSep != '.';
  var vKept = '', vPeriodB = false, vSepB = false, vDigitsB = false;
  for (var i = 0; i < vText.length; i++)
  {
    var vChar = vText.charAt(i);
    if (vChar >= '0' && vChar <= '9')
      vDigitsB = true;
    else if (vChar == '.')
    {
      if (vDecimalB && vPeriodB)
        return false;
      vPeriodB = true;
    }
    else if (vChar == vSep)
      vSepB = true;
    else
      break;
    vKept += vChar;
  }
  if (!vDigitsB)
    return null;
  if (vDecimalB && vPeriodB && vSepB)
    return false;
  var vHour, vMinute = 0, vSecond = 0;
  if (vDecimalB && vPeriodB)
  {
    var vDecimal = parseFloat(vKept);
    vHour = Math.floor(vDecimal);
    var vRest = Math.floor((vDecimal - vHour) * 3600 + 1e-9);
    vMinute = Math.floor(vRest / 60);
    vSecond = vRest % 60;
  }
  else
  {
    if (vKept.length > 2 && !vSepB)
    {
      var vFirst = vKept.length % 2 == 0 ? 2 : 1;
      vKept = vKept.substring(0, vFirst) + vSep + vKept.substring(vFirst, vFirst + 2)
        + (vKept.length > vFirst + 2 ? vSep + vKept.substring(vFirst + 2) : '');
    }
    var vParts = vKept.split(vSep);
    for (i = 0; i < vParts.length && i < 3; i++)
      if (!/^\d+$/.test(vParts[i]))
        return false;
    vHour = parseInt(vParts[0], 10);
    if (vParts.length > 1)
      vMinute = parseInt(vParts[1], 10);
    if (vParts.length > 2)
      vSecond = parseInt(vParts[2], 10);
    if (vMinute >= 60 || vSecond >= 60)
      return false;
  }
  if (vIsPMB && vHour < 12)
    vHour += 12;
  else if (!vIsPMB && PDP_Attr(pBox, 'MilTm') != 'true' && vHour == 12)
    vHour = 0;
  var vSeconds = vHour * 3600 + vMinute * 60 + vSecond;
  // A time of day drops whole days, as TimeSpanToString does.
  return TMTB_IsTimeOfDay(pBox) ? vSeconds % 86400 : vSeconds;
}

// Writes seconds as TimeSpanToString does: the long pattern when seconds are shown (ShSec 1, or
// 2 and not zero), otherwise the short one.
function TMTB_Format(pBox, pSeconds)
{
  if (pSeconds == null)
    return '';
  var vShowSeconds = PDP_Attr(pBox, 'ShSec', '0');
  var vPattern = (vShowSeconds == '1' || (vShowSeconds == '2' && pSeconds % 60 != 0)) ? PDP_Attr(pBox, 'LPtn', 'h:mm:ss') : PDP_Attr(pBox, 'ShPtn', 'h:mm');
  var vSep = PDP_Attr(pBox, 'TSep', ':').charAt(0) || ':';
  var vHours = Math.floor(pSeconds / 3600), vMinutes = Math.floor(pSeconds / 60) % 60, vSecs = pSeconds % 60;
  if (!TMTB_IsTimeOfDay(pBox))
  {
    var vText = vHours + vSep + (vPattern.indexOf('mm') >= 0 ? PDP_Pad(vMinutes, 2) : vMinutes);
    if (vPattern.indexOf('ss') >= 0)
      vText += vSep + PDP_Pad(vSecs, 2);
    else if (vPattern.indexOf('s') >= 0)
      vText += vSep + vSecs;
    return vText;
  }
  var vMilitaryB = PDP_Attr(pBox, 'MilTm') == 'true';
  var vHour = vHours % 24;
  var vDesignator = vHour < 12 ? PDP_Attr(pBox, 'AM') : PDP_Attr(pBox, 'PM');
  if (!vMilitaryB)
    vHour = vHour % 12 == 0 ? 12 : vHour % 12;
  return PDP_FormatPattern(vPattern, function (pLetter, pCount)
  {
    if (pLetter == '')
      return pCount;
    if (pLetter == 'h' || pLetter == 'H')
      return PDP_Pad(vHour, Math.min(pCount, 2));
    if (pLetter == 'm')
      return PDP_Pad(vMinutes, Math.min(pCount, 2));
    if (pLetter == 's')
      return PDP_Pad(vSecs, Math.min(pCount, 2));
    if (pLetter == 't')
      return pCount == 1 ? vDesignator.charAt(0) : vDesignator;
    if (pLetter == ':')
      return vSep;
    return null;
  }).replace(/\s+$/, '');
}

// Rounds up to the next multiple of Round seconds, as ApplyRounding does.
function TMTB_Round(pBox, pSeconds)
{
  var vRound = parseInt(PDP_Attr(pBox, 'Round', '0'), 10) || 0;
  if (vRound > 0 && pSeconds % vRound != 0)
    pSeconds += vRound - pSeconds % vRound;
  return pSeconds;
}

// Whether the seconds lie within Min and Max ("" is no maximum).
function TMTB_InRange(pBox, pSeconds)
{
  var vMax = PDP_Attr(pBox, 'Max');
  return pSeconds >= (parseInt(PDP_Attr(pBox, 'Min', '0'), 10) || 0) && (vMax == '' || pSeconds <= parseInt(vMax, 10));
}

//---------------------------------------------------------------- change processing

// Cleans up and rounds the text, checks the range and shows the error look. Returns whether
// the time is valid.
function TMTB_Change(pBox)
{
  var vSeconds = TMTB_Parse(pBox, pBox.value);
  if (vSeconds === false)
  {
    PDP_ShowError(pBox, PDP_Attr(pBox, 'InvalidMsg'));
    return false;
  }
  if (vSeconds != null)
    vSeconds = TMTB_Round(pBox, vSeconds);
  pBox.value = TMTB_Format(pBox, vSeconds);
  PDP_SetAttr(pBox, 'LastText', pBox.value);
  PDP_SetAttr(pBox, 'LastTime', vSeconds == null ? '0' : String(vSeconds));
  if (vSeconds != null && !TMTB_InRange(pBox, vSeconds))
  {
    PDP_ShowError(pBox, PDP_Attr(pBox, 'OutOfRangeMsg'));
    return false;
  }
  PDP_ShowError(pBox, null);
  var vFunction = PDP_Attr(pBox, 'OCFN');
  if (vFunction != '' && typeof window[vFunction] == 'function')
    window[vFunction](pBox.id);
  return true;
}

// Writes seconds that a command gave, runs the change processing and marks the box Dirty.
function TMTB_SetValue(pBox, pSeconds)
{
  pBox.value = TMTB_Format(pBox, pSeconds);
  TMTB_Change(pBox);
  PDP_SetAttr(pBox, 'Dirty', 'true');
}

//---------------------------------------------------------------- events

function TMTB_OnKeyDown(pId, pDateId, pEvent)
{
  return PDP_BoxKey(pId, pEvent, false, function (pBox, pCommand) { TMTB_RunCommand(pBox, pDateId, pCommand); });
}

// The characters of KeyFilters may be typed.
function TMTB_OnKeyPress(pId, pDateId, pEvent)
{
  return PDP_BoxKey(pId, pEvent, true, function (pBox, pCommand) { TMTB_RunCommand(pBox, pDateId, pCommand); },
    function (pBox, pChar) { return PDP_Attr(pBox, 'KeyFilters').toUpperCase().indexOf(pChar.toUpperCase()) >= 0; });
}

// Runs a command id of CmdKeys (BaseTimeTextBox.CreateKeyboardCommands).
function TMTB_RunCommand(pBox, pDateId, pCommand)
{
  var vStep = parseInt(PDP_Attr(pBox, 'AddSec', '60'), 10) || 60;
  if (pCommand == 21)
  {
    PDP_OpenContextMenu(pBox.id);
    return;
  }
  switch (pCommand)
  {
    case 1: TMTB_AddSeconds(pBox.id, pDateId, -vStep); break;
    case 2: TMTB_AddSeconds(pBox.id, pDateId, vStep); break;
    case 3: TMTB_AddSeconds(pBox.id, pDateId, -3600); break;
    case 4: TMTB_AddSeconds(pBox.id, pDateId, 3600); break;
    case 10: TMTB_AssignNow(pBox.id, pDateId); break;
  }
}

function TMTB_OnFocus(pId, pStatusText)
{
  PDP_BoxFocus(pId, pStatusText);
}

function TMTB_OnBlur(pId, pClearStatus)
{
  PDP_BoxBlur(pId, pClearStatus, TMTB_Change);
}

// Returns true when the page may post back: the time is valid.
function TMTB_OnChange(pId, pDateId)
{
  var vBox = PDP_GetById(pId);
  if (vBox == null)
    return true;
  PDP_SetAttr(vBox, 'Dirty', 'false');
  return TMTB_Change(vBox);
}

// Shows the arrow buttons beside the box, in the place that the spacer holds for them; again
// when the page has loaded, as the arrow images give the buttons their width.
function TMTB_Init(pId)
{
  var vBox = PDP_GetById(pId);
  var vButtons = PDP_GetById(PDP_ToClientId(pId) + '_Btns');
  if (vBox == null || vButtons == null)
    return;
  var vAnchor = PDP_GetById(PDP_ToClientId(pId) + '_Spacer') || vBox;
  if (vAnchor != vBox)
    vAnchor.style.width = vButtons.offsetWidth + 'px';
  PDP_PlaceAt(vButtons, PDP_PageLeft(vAnchor) + (vAnchor == vBox ? vBox.offsetWidth || 0 : 0), PDP_PageTop(vBox));
  vButtons.style.visibility = 'visible';
  if (document.readyState != 'complete')
    PDP_AttachEvent(window, 'load', function () { TMTB_Init(pId); });
}

//---------------------------------------------------------------- commands

// The client's current time, rounded and kept within the range.
function TMTB_AssignNow(pId, pDateId)
{
  var vBox = PDP_GetById(pId);
  if (!PDP_Editable(vBox))
    return;
  var vNow = new Date();
  var vSeconds = TMTB_Round(vBox, vNow.getHours() * 3600 + vNow.getMinutes() * 60 + vNow.getSeconds()) % 86400;
  TMTB_SetValue(vBox, TMTB_Clamp(vBox, vSeconds));
}

function TMTB_Clamp(pBox, pSeconds)
{
  var vMin = parseInt(PDP_Attr(pBox, 'Min', '0'), 10) || 0;
  var vMax = PDP_Attr(pBox, 'Max');
  if (pSeconds < vMin)
    return vMin;
  if (vMax != '' && pSeconds > parseInt(vMax, 10))
    return parseInt(vMax, 10);
  return pSeconds;
}

// Adds seconds (negative to subtract). A time of day wraps around midnight and moves its
// DateTextBox a day; a duration stays within 0 and Max.
function TMTB_AddSeconds(pId, pDateId, pSeconds)
{
  var vBox = PDP_GetById(pId);
  if (!PDP_Editable(vBox))
    return;
  var vCurrent = TMTB_Parse(vBox, vBox.value);
  var vSeconds = (vCurrent ? vCurrent : 0) + pSeconds;
  if (TMTB_IsTimeOfDay(vBox) && (vSeconds >= 86400 || vSeconds < 0))
  {
    var vDays = Math.floor(vSeconds / 86400);
    vSeconds -= vDays * 86400;
    var vDateBox = PDP_GetById(pDateId);
    if (vDateBox != null && typeof DTB_IncDate == 'function')
      for (var i = 0; i < Math.abs(vDays); i++)
        DTB_IncDate(vDateBox.id, vDays > 0);
  }
  TMTB_SetValue(vBox, TMTB_Clamp(vBox, TMTB_Round(vBox, Math.max(vSeconds, 0))));
}

// An arrow button pressed: one step now, then repeats every Spd1 ms for five steps and every
// Spd2 ms after, until TMTB_ClickUp.
function TMTB_ClickDown(pId, pDateId, pSeconds, pImageId, pPressedImageUrl)
{
  var vBox = PDP_GetById(pId);
  var vImage = PDP_GetById(pImageId);
  if (vImage != null && pPressedImageUrl)
    vImage.src = pPressedImageUrl;
  TMTB_StopRepeat();
  TMTB_AddSeconds(pId, pDateId, pSeconds);
  var vCount = 0;
  var vRepeat = function ()
  {
    vCount++;
    TMTB_AddSeconds(pId, pDateId, pSeconds);
    gTMTB_Timer = setTimeout(vRepeat, parseInt(PDP_Attr(vBox, vCount < 5 ? 'Spd1' : 'Spd2', '250'), 10) || 250);
  };
  gTMTB_Timer = setTimeout(vRepeat, parseInt(PDP_Attr(vBox, 'Spd1', '500'), 10) || 500);
}

function TMTB_StopRepeat()
{
  if (gTMTB_Timer != null)
    clearTimeout(gTMTB_Timer);
  gTMTB_Timer = null;
}

function TMTB_ClickUp(pImageId, pNormalImageUrl)
{
  TMTB_StopRepeat();
  var vImage = PDP_GetById(pImageId);
  if (vImage != null && pNormalImageUrl)
    vImage.src = pNormalImageUrl;
}

//---------------------------------------------------------------- validators

// TimeTextBoxValidator: the text is a time; a time of day with a date needs both or neither.
function TMTB_ValidatorEvaluateIsValid(pValidator)
{
  var vBox = PDP_GetById(pValidator.controltovalidate);
  if (vBox == null)
    return true;
  var vSeconds = TMTB_Parse(vBox, vBox.value);
  if (vSeconds === false)
    return false;
  var vDateBox = PDP_GetById(PDP_Attr(vBox, 'DTBId'));
  if (vDateBox == null || typeof DTB_Parse != 'function')
    return true;
  var vDate = DTB_Parse(vDateBox, vDateBox.value);
  return (vSeconds == null && vDate == null) || (vDate != null && vDate !== false && vSeconds != null);
}

// TimeTextBoxMinMaxValidator: an empty or unreadable box passes; a time must lie within Min and Max.
function TMTB_MinMaxEvaluateIsValid(pValidator)
{
  var vBox = PDP_GetById(pValidator.controltovalidate);
  var vSeconds = vBox == null ? null : TMTB_Parse(vBox, vBox.value);
  return vSeconds == null || vSeconds === false || TMTB_InRange(vBox, vSeconds);
}

// TimeTextBoxCompareValidator: "validated OP compared". Empty or invalid times pass; two times
// of day with dates compare date and time, and need both dates.
function TMTB_CompareEvaluateIsValid(pValidator)
{
  var vBox = PDP_GetById(pValidator.controltovalidate);
  var vOther = PDP_GetById(PDP_GetAttr(pValidator, 'controlhookup'));
  if (vBox == null || vOther == null)
    return true;
  var vValue = TMTB_Parse(vBox, vBox.value), vCompared = TMTB_Parse(vOther, vOther.value);
  if (vValue == null || vValue === false || vCompared == null || vCompared === false)
    return true;
  var vDateBox = PDP_GetById(PDP_Attr(vBox, 'DTBId')), vOtherDateBox = PDP_GetById(PDP_Attr(vOther, 'DTBId'));
  if (vDateBox != null && vOtherDateBox != null && typeof DTB_Parse == 'function')
  {
    var vDate = DTB_Parse(vDateBox, vDateBox.value), vOtherDate = DTB_Parse(vOtherDateBox, vOtherDateBox.value);
    if (vDate == null || vOtherDate == null)
      return false;
    if (vDate === false || vOtherDate === false)
      return true;
    vValue += vDate.getTime() / 1000;
    vCompared += vOtherDate.getTime() / 1000;
  }
  switch (String(PDP_GetAttr(pValidator, 'operator')))
  {
    case 'Equal': return vValue == vCompared;
    case 'NotEqual': return vValue != vCompared;
    case 'GreaterThan': return vValue > vCompared;
    case 'GreaterThanEqual': return vValue >= vCompared;
    case 'LessThan': return vValue < vCompared;
    case 'LessThanEqual': return vValue <= vCompared;
  }
  return true;
}

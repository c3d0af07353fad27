// SpecialDates.js
// The special dates on the client. The server writes, for each SpecialDates control, the lists
// gCUD_<id> (slot 0 the dated items, slots 1 to 7 Sunday to Saturday), each sorted by start date
// without overlaps, and the precedence gCUD_UnselPrec_<id>; SD_InstallSD fills them while the page
// loads. The calendar looks dates up here, and so does the UnselectableDatesValidator. Needs
// PDP_Globals.js.

// The list that the server's data block fills.
var gCUD_InitTemp = null;

// A date with a year of any size (new Date takes 0-99 as 1900-1999).
function SD_Date(pYear, pMonth, pDay)
{
  var vDate = new Date(2000, 0, 1);
  vDate.setFullYear(pYear, pMonth, pDay);
  return vDate;
}

// Stores one special date; the months are 0-11.
function SD_InstallSD(pArrayIndex, pItemIndex, pStartYear, pStartMonth, pStartDay, pEndYear, pEndMonth, pEndDay,
  pSelectable, pLabel, pCssClass, pOtherMonthCssClass, pDayCellFormatting)
{
  gCUD_InitTemp[pArrayIndex][pItemIndex] = {fStart: SD_Date(pStartYear, pStartMonth, pStartDay),
    fEnd: SD_Date(pEndYear, pEndMonth, pEndDay), fSelectableB: pSelectable, fLabel: pLabel,
    fCssClass: pCssClass, fOMCssClass: pOtherMonthCssClass, fFormatting: pDayCellFormatting};
}

// The item of a sorted list that covers the date, or null (SpecialDates.FindOne).
function SD_FindOne(pList, pDate)
{
  var vLow = 0, vHigh = pList ? pList.length - 1 : -1;
  while (vLow <= vHigh)
  {
    var vMiddle = Math.floor((vLow + vHigh) / 2);
    var vItem = pList[vMiddle];
    if (pDate < vItem.fStart)
      vHigh = vMiddle - 1;
    else if (pDate > vItem.fEnd)
      vLow = vMiddle + 1;
    else
      return vItem;
  }
  return null;
}

// The special date of a SpecialDates control for a date, or null (SpecialDates.FindDate): a
// weekday rule in the state that has precedence wins; otherwise the dated item does.
function SD_FindDate(pSpecialDatesId, pDate)
{
  var vId = PDP_ToClientId(pSpecialDatesId);
  var vLists = window['gCUD_' + vId];
  if (vLists == null)
    return null;
  var vDay = new Date(pDate.getFullYear(), pDate.getMonth(), pDate.getDate());
  vDay.setFullYear(pDate.getFullYear());
  var vWeekday = SD_FindOne(vLists[1 + vDay.getDay()], vDay);
  var vUnselectablePrecedenceB = window['gCUD_UnselPrec_' + vId] !== false;
  if (vWeekday != null && vWeekday.fSelectableB == !vUnselectablePrecedenceB)
    return vWeekday;
  var vDated = SD_FindOne(vLists[0], vDay);
  return vDated != null ? vDated : vWeekday;
}

// UnselectableDatesValidator: false for a date that a special date makes unselectable, with the
// message EM ({0} is the label) or NoLabelEM.
function SD_UnselectableEvaluateIsValid(pValidator)
{
  var vBox = PDP_GetById(pValidator.controltovalidate);
  if (vBox == null || typeof DTB_Parse != 'function')
    return true;
  var vDate = DTB_Parse(vBox, vBox.value);
  if (!vDate)
    return true;
  var vEntry = SD_FindDate(PDP_Attr(pValidator, 'SpDatesID'), vDate);
  if (vEntry == null || vEntry.fSelectableB)
    return true;
  var vMessage = PDP_Attr(pValidator, 'EM');
  if (vMessage != '')
  {
    vMessage = vEntry.fLabel != '' ? vMessage.replace('{0}', vEntry.fLabel) : PDP_Attr(pValidator, 'NoLabelEM');
    pValidator.errormessage = vMessage;
    if (PDP_Attr(pValidator, 'HasText') == 'false')
      pValidator.innerHTML = vMessage;
  }
  return false;
}

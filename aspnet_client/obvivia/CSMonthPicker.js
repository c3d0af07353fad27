// CSMonthPicker.js
// MonthYearPicker on the client: month and year cells within the min/max range, the selection in
// the hidden fields <picker>_Month (1-12, 0 for none) and _Year, paging the years and the
// OnSelChg script. Needs PDP_Globals.js.

function MYP_Field(pPicker, pName)
{
  return PDP_GetById(pPicker.id + '_' + pName);
}

function MYP_Value(pPicker, pName)
{
  var vField = MYP_Field(pPicker, pName);
  return vField == null ? 0 : (parseInt(vField.value, 10) || 0);
}

function MYP_YearInRange(pPicker, pYear)
{
  var vMax = parseInt(PDP_Attr(pPicker, 'MaxYear', '0'), 10);
  return pYear >= parseInt(PDP_Attr(pPicker, 'MinYear', '0'), 10) && (vMax == 0 || pYear <= vMax);
}

// A month is checked only once a year is chosen; 0 limits are none.
function MYP_MonthInRange(pPicker, pYear, pMonth)
{
  if (pYear == 0)
    return true;
  var vMinYear = parseInt(PDP_Attr(pPicker, 'MinYear', '0'), 10), vMaxYear = parseInt(PDP_Attr(pPicker, 'MaxYear', '0'), 10);
  var vMinMonth = parseInt(PDP_Attr(pPicker, 'MinMonth', '0'), 10), vMaxMonth = parseInt(PDP_Attr(pPicker, 'MaxMonth', '0'), 10);
  if (vMinYear != 0 && (pYear < vMinYear || (pYear == vMinYear && pMonth < vMinMonth)))
    return false;
  if (vMaxYear != 0 && (pYear > vMaxYear || (pYear == vMaxYear && vMaxMonth != 0 && pMonth > vMaxMonth)))
    return false;
  return true;
}

// Sets a cell's class: out of range, selected or plain (with the server's inline fallbacks).
function MYP_StyleCell(pCell, pInRangeB, pSelectedB, pCss, pSelectedCss, pOutCss)
{
  pCell.setAttribute('InRange', pInRangeB ? 'true' : 'false');
  pCell.style.color = '';
  pCell.style.backgroundColor = '';
  if (!pInRangeB)
  {
    pCell.className = pOutCss;
    if (pOutCss == '')
      pCell.style.color = 'Gray';
  }
  else if (pSelectedB)
  {
    pCell.className = pSelectedCss;
    if (pSelectedCss == '')
      pCell.style.backgroundColor = 'Gold';
  }
  else
    pCell.className = pCss;
}

// Restyles the month and year cells for the selection in the hidden fields.
function MYP_Refresh(pPicker)
{
  var vMonth = MYP_Value(pPicker, 'Month'), vYear = MYP_Value(pPicker, 'Year');
  var vOut = PDP_Attr(pPicker, 'OORCSS');
  var vMonthCell = '', vYearCell = '';
  for (var i = 0; i < 12; i++)
  {
    var vCell = MYP_Field(pPicker, 'MC_' + i);
    if (vCell == null)
      continue;
    var vSelectedB = vMonth == i + 1;
    MYP_StyleCell(vCell, MYP_MonthInRange(pPicker, vYear, i + 1), vSelectedB, PDP_Attr(pPicker, 'MCSS'), PDP_Attr(pPicker, 'SelMCSS'), vOut);
    if (vSelectedB)
      vMonthCell = vCell.id;
  }
  for (i = 0; i < 10; i++)
  {
    var vYearCellElement = MYP_Field(pPicker, 'YC_' + i);
    if (vYearCellElement == null)
      continue;
    var vCellYear = parseInt(vYearCellElement.getAttribute('Year'), 10);
    MYP_StyleCell(vYearCellElement, MYP_YearInRange(pPicker, vCellYear), vYear == vCellYear, PDP_Attr(pPicker, 'YCSS'), PDP_Attr(pPicker, 'SelYCSS'), vOut);
    if (vYear == vCellYear)
      vYearCell = vYearCellElement.id;
  }
  pPicker.setAttribute('MSelCId', vMonthCell);
  pPicker.setAttribute('YSelCId', vYearCell);
}

// Writes the ten years from pStart into the year cells (row + column * 5).
function MYP_FillYears(pPicker, pStart)
{
  for (var i = 0; i < 10; i++)
  {
    var vCell = MYP_Field(pPicker, 'YC_' + i);
    if (vCell == null)
      continue;
    vCell.setAttribute('Year', String(pStart + i));
    vCell.innerHTML = pStart + i;
  }
  MYP_Refresh(pPicker);
}

// Loads a month (1-12) and year, 0 for none, and shows the years around it. The date text boxes
// and the calendar use it before the picker opens.
function MYP_SetSelection(pPicker, pYear, pMonth)
{
  if (MYP_Field(pPicker, 'Month') == null)
    return;
  MYP_Field(pPicker, 'Month').value = pMonth;
  MYP_Field(pPicker, 'Year').value = pYear;
  MYP_Remember(pPicker);
  MYP_FillYears(pPicker, (pYear ? pYear : new Date().getFullYear()) - (parseInt(PDP_Attr(pPicker, 'InitYO', '5'), 10) || 0));
}

// Tells the page of a change when every change notifies.
function MYP_Changed(pPicker)
{
  if (PDP_Attr(pPicker, 'AChgN') == 'true')
    PDP_EvalScript(PDP_Attr(pPicker, 'OnSelChg'));
}

// Records the selection, which closing the popup without OK (Cancel) brings back.
function MYP_Remember(pPicker)
{
  pPicker.fInitialMonth = MYP_Value(pPicker, 'Month');
  pPicker.fInitialYear = MYP_Value(pPicker, 'Year');
}

function MYP_Initialize(pPickerId)
{
  var vPicker = PDP_GetById(pPickerId);
  if (vPicker == null)
    return;
  MYP_Remember(vPicker);
  vPicker.fOnClose = function ()
  {
    if (MYP_Field(vPicker, 'Month') == null)
      return;
    MYP_Field(vPicker, 'Month').value = vPicker.fInitialMonth;
    MYP_Field(vPicker, 'Year').value = vPicker.fInitialYear;
    MYP_Refresh(vPicker);
  };
}

function MYP_OnMouseOver(pCellId, pFontColor, pBorderColor)
{
  var vCell = PDP_GetById(pCellId);
  if (vCell == null || vCell.getAttribute('InRange') == 'false')
    return;
  vCell.fSavedColor = vCell.style.color;
  vCell.fSavedBorder = vCell.style.border;
  if (pFontColor)
    vCell.style.color = pFontColor;
  if (pBorderColor)
    vCell.style.border = '1px solid ' + pBorderColor;
}

function MYP_OnMouseOut(pCellId)
{
  var vCell = PDP_GetById(pCellId);
  if (vCell == null || vCell.fSavedColor == null)
    return;
  vCell.style.color = vCell.fSavedColor;
  vCell.style.border = vCell.fSavedBorder;
  vCell.fSavedColor = null;
}

function MYP_MonthOnClick(pPickerId, pCellId)
{
  var vPicker = PDP_GetById(pPickerId);
  var vCell = PDP_GetById(pCellId);
  if (vPicker == null || vCell == null || vCell.getAttribute('InRange') != 'true')
    return;
  MYP_Field(vPicker, 'Month').value = parseInt(vCell.getAttribute('MonthNumber'), 10);
  MYP_Refresh(vPicker);
  MYP_Changed(vPicker);
}

// A year click also clears a month that falls out of range in that year.
function MYP_YearOnClick(pPickerId, pCellId)
{
  var vPicker = PDP_GetById(pPickerId);
  var vCell = PDP_GetById(pCellId);
  if (vPicker == null || vCell == null || vCell.getAttribute('InRange') != 'true')
    return;
  var vYear = parseInt(vCell.getAttribute('Year'), 10);
  MYP_Field(vPicker, 'Year').value = vYear;
  if (!MYP_MonthInRange(vPicker, vYear, MYP_Value(vPicker, 'Month')))
    MYP_Field(vPicker, 'Month').value = 0;
  MYP_Refresh(vPicker);
  MYP_Changed(vPicker);
}

// Pages the year cells by pDeltaYears.
function MYP_FillInYearTable(pPickerId, pDeltaYears)
{
  var vPicker = PDP_GetById(pPickerId);
  var vFirst = vPicker ? MYP_Field(vPicker, 'YC_0') : null;
  if (vFirst != null)
    MYP_FillYears(vPicker, parseInt(vFirst.getAttribute('Year'), 10) + pDeltaYears);
}

// The OK button: the page is told of the selection and the popup closes.
function MYP_Apply(pPickerId)
{
  var vPicker = PDP_GetById(pPickerId);
  if (vPicker == null)
    return;
  MYP_Remember(vPicker);
  PDP_EvalScript(PDP_Attr(vPicker, 'OnSelChg'));
  var vIndex = PDP_StackIndex(vPicker);
  if (vIndex >= 0)
    PDP_CloseFrom(vIndex);
}

// CSCalendar.js and CSMonthPicker.js: CS_Calendar C1 of cal.html (December 2024 in view, today
// 2024-12-13, 2024-12-10 selected, minimum 2024-01-01, SpecialDates SD1: Christmas and Sundays
// unselectable, Apply button, notifies on Apply only, updates Out) and MonthYearPicker P1 of
// myp.html (2021-03 to 2030-06, May 2024 selected).
const test = require('node:test');
const assert = require('node:assert');
const { load } = require('./page');

const cell = (page, n) => page.byId('C1_' + n);
const hidden = (page, id) => ['Day', 'Month', 'Year'].map((name) => page.byId(id + '_' + name).value).join('/');

test('the next-month command fills in the following month from its first weekday, with other-month days', () => {
  const page = load('cal.html');
  page.click('C1_NextMonth');
  assert.strictEqual(page.byId('C1_MonthYearLabel').textContent, 'January 2025');
  // January 1, 2025 is a Wednesday: the grid starts on Sunday, December 29.
  assert.deepStrictEqual([1, 2, 4, 34].map((n) => cell(page, n).textContent), ['29', '30', '01', '31']);
  assert.strictEqual(cell(page, 2).className, 'CSCOtherMonthDays');
  assert.strictEqual(cell(page, 2).getAttribute('CellRole'), '10');
  assert.strictEqual(cell(page, 1).className, 'SD_UnselectableOM1', 'a Sunday of the other month');
  assert.strictEqual(cell(page, 1).getAttribute('CellRole'), '12');
  assert.strictEqual(cell(page, 37).getAttribute('CellRole'), '11');
  assert.strictEqual(page.byId('C1_WK0').textContent, '1', 'week 53 followed by week 2 shows as week 1');
  assert.deepStrictEqual(page.errors, []);
});

test('clicking a day sets the hidden fields; Apply runs the OnSelChg script and updates the control', () => {
  const page = load('cal.html');
  page.click(cell(page, 17));
  assert.strictEqual(hidden(page, 'C1'), '17/11/2024');
  assert.strictEqual(cell(page, 17).className, 'CSCSelectedDay');
  assert.strictEqual(cell(page, 10).className, 'CSCDay');
  assert.strictEqual(page.byId('Out').value, '', 'this calendar notifies on Apply only');
  page.click('C1_Apply');
  assert.deepStrictEqual(page.window.alerts, ['x']);
  assert.strictEqual(page.byId('Out').value, '12/17/2024');
  assert.strictEqual(page.byId('C1_CurrentDate').textContent, 'Tue, 17 Dec 2024');
});

test('an unselectable special date and a day before the minimum cannot be selected', () => {
  const page = load('cal.html');
  page.click(cell(page, 25));   // December 25
  assert.strictEqual(hidden(page, 'C1'), '10/11/2024');
  page.click('C1_JumpBack');
  assert.strictEqual(page.byId('C1_MonthYearLabel').textContent, 'January 2024');
  assert.strictEqual(cell(page, 1).getAttribute('CellRole'), '14');   // December 31, 2023
  page.click(cell(page, 1));
  assert.strictEqual(hidden(page, 'C1'), '10/11/2024');
  page.click('C1_JumpBack');
  assert.strictEqual(page.byId('C1_MonthYearLabel').textContent, 'January 2024', 'the view stays within the minimum');
});

test('Today shows and selects today', () => {
  const page = load('cal.html');
  page.click('C1_NextMonth');
  page.click('C1_Today');
  assert.strictEqual(page.byId('C1_MonthYearLabel').textContent, 'December 2024');
  assert.strictEqual(hidden(page, 'C1'), '13/11/2024');
  assert.strictEqual(cell(page, 13).className, 'CSCSelectedToday');
});

test('command and arrow keys on the calendar', () => {
  const page = load('cal.html');
  page.key('C1_WeekRows', 'ArrowRight', { keyCode: 39 });
  assert.strictEqual(hidden(page, 'C1'), '11/11/2024');
  page.key('C1_WeekRows', 'ArrowDown', { keyCode: 40 });
  assert.strictEqual(hidden(page, 'C1'), '18/11/2024');
  page.key('C1_WeekRows', 's');
  assert.strictEqual(hidden(page, 'C1'), '20/11/2024');
});

test('the picker pages years and gives the chosen month and year; a month outside min/max is refused', () => {
  const page = load('myp.html', '<script>var gSel = 0; function mySel() { gSel++; }</script>');
  page.click('P1_NextYears');
  assert.strictEqual(page.byId('P1_YC_0').textContent, '2029');
  assert.strictEqual(page.byId('P1_YC_2').getAttribute('InRange'), 'false');
  page.click('P1_YC_1');
  assert.deepStrictEqual([page.byId('P1_Month').value, page.byId('P1_Year').value], ['5', '2030']);
  assert.strictEqual(page.byId('P1_MC_7').getAttribute('InRange'), 'false');
  page.click('P1_MC_7');
  assert.strictEqual(page.byId('P1_Month').value, '5');
  page.click('P1_MC_2');
  assert.deepStrictEqual([page.byId('P1_Month').value, page.byId('P1_Year').value], ['3', '2030']);
  assert.strictEqual(page.byId('P1').getAttribute('MSelCId'), 'P1_MC_2');
  page.click('P1_PrevYears');
  assert.strictEqual(page.byId('P1_YC_0').textContent, '2019');
  assert.strictEqual(page.byId('P1_YC_0').className, 'MYPOutOfRangeCell');
  assert.deepStrictEqual(page.errors, []);
});

test('the client fills in the month exactly as the server rendered it', () => {
  const page = load('cal.html');
  const snapshot = () => Array.from({ length: 42 }, (_, i) => {
    const c = cell(page, i + 1);
    const s = c.style;
    return [c.className, c.textContent, c.title, c.getAttribute('CellRole'), s.fontWeight, s.color, s.backgroundColor,
      s.borderTop, s.borderRight, s.borderBottom, s.borderLeft].join('|');
  }).concat([page.byId('C1_MonthYearLabel').textContent, page.byId('C1_WK0').textContent, page.byId('C1').getAttribute('SelectedCell')]);
  const server = snapshot();
  page.window.CSC_FillInMonth('C1');
  assert.deepStrictEqual(snapshot(), server);
});

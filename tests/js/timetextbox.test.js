// TimeTextBox.js: TimeOfDayTextBox T1 of tod.html (bound to DateTextBox D5, 24-hour, rounds up
// to 5 minutes, adds 15) and DurationTextBox U1 (maximum 100 hours, seconds shown); the time
// validators on T8 and T9 of val.html.
const test = require('node:test');
const assert = require('node:assert');
const { load } = require('./page');

function change(page, id, text) {
  const box = page.byId(id);
  box.value = text;
  box.dispatchEvent(new page.window.Event('change'));
  return box.value;
}

test('"1430" becomes "14:30" on a 24-hour clock and "2:30 PM" on a 12-hour one', () => {
  const page = load('tod.html');
  assert.strictEqual(change(page, 'T1', '1430'), '14:30');
  const box = page.byId('T1');
  box.setAttribute('MilTm', 'false');
  box.setAttribute('ShPtn', 'h:mm tt');
  assert.strictEqual(change(page, 'T1', '1430'), '2:30 PM');
  assert.strictEqual(change(page, 'T1', '12:10'), '12:10 AM', 'no PM on a 12-hour clock: 12 is midnight');
  assert.strictEqual(change(page, 'T1', '2.5'), '2:30 AM', 'decimal hours');
  for (const invalid of ['1.5:30', '9:75']) {
    box.value = invalid;
    assert.strictEqual(page.window.TMTB_OnChange('T1', 'D5'), false, invalid);
  }
});

test('the up arrow adds the step and rounds up', () => {
  const page = load('tod.html');
  page.byId('T1').value = '10:07';
  const image = page.byId('T1_IncMn');
  image.dispatchEvent(new page.window.MouseEvent('mousedown', { bubbles: true }));
  image.dispatchEvent(new page.window.MouseEvent('mouseup', { bubbles: true }));
  assert.strictEqual(page.byId('T1').value, '10:25');
  assert.strictEqual(page.window.gTMTB_Timer, null, 'releasing the button stops the repeat');
});

test('the spacer takes the width of the arrow buttons, so what follows them is not covered', () => {
  // The buttons are 10px wide until their images load, 32px after.
  const page = load('tod.html', '<script>Object.defineProperty(HTMLTableElement.prototype, "offsetWidth", { get: () => window.gImagesLoaded ? 32 : 10 });</script>');
  assert.strictEqual(page.byId('T1_Spacer').style.width, '10px');
  assert.strictEqual(page.visible('T1_Btns'), true);
  page.window.gImagesLoaded = true;
  page.window.dispatchEvent(new page.window.Event('load'));
  assert.strictEqual(page.byId('T1_Spacer').style.width, '32px');
});

test('holding an arrow repeats the step', async () => {
  const page = load('tod.html');
  const box = page.byId('T1');
  box.value = '10:00';
  box.setAttribute('Spd1', '5');
  box.setAttribute('Spd2', '5');
  page.window.TMTB_ClickDown('T1', 'D5', 900, 'T1_IncMn', '');
  await new Promise((resolve) => setTimeout(resolve, 60));
  page.window.TMTB_ClickUp('T1_IncMn', '');
  assert.ok(box.value > '10:15', box.value);
});

test('adding past midnight on a bound box moves its DateTextBox to the next day', () => {
  const page = load('tod.html');
  page.byId('D5').value = '12/13/2026';
  page.byId('T1').value = '23:50';
  page.window.TMTB_AddSeconds('T1', 'D5', 900);
  assert.strictEqual(page.byId('T1').value, '00:05');
  assert.strictEqual(page.byId('D5').value, '12/14/2026');
  page.window.TMTB_AddSeconds('T1', 'D5', -900);
  assert.strictEqual(page.byId('T1').value, '23:50');
  assert.strictEqual(page.byId('D5').value, '12/13/2026');
});

test('a duration of "100:00" is accepted up to the maximum and refused past it', () => {
  const page = load('tod.html');
  assert.strictEqual(change(page, 'U1', '100:00'), '100:00:00');
  assert.strictEqual(page.window.TMTB_OnChange('U1', ''), true);
  page.byId('U1').value = '100:01';
  assert.strictEqual(page.window.TMTB_OnChange('U1', ''), false);
  assert.strictEqual(change(page, 'U1', '26'), '26:00:00', 'hours past a day stay in a duration');
});

test('typing keeps to the key filters', () => {
  const page = load('tod.html');
  assert.strictEqual(page.key('T1', '7'), true);
  assert.strictEqual(page.key('T1', 'p'), true);
  assert.strictEqual(page.key('U1', 'p'), false);
});

test('each time validator answers false where its server twin rejects', () => {
  const page = load('val.html');
  const w = page.window;
  const validator = (attributes) => {
    const span = page.document.createElement('span');
    for (const name in attributes) span.setAttribute(name, attributes[name]);
    span.controltovalidate = attributes.controltovalidate;
    return span;
  };
  page.byId('T8').value = '9:75';
  assert.strictEqual(w.TMTB_ValidatorEvaluateIsValid(validator({ controltovalidate: 'T8' })), false);
  page.byId('T8').value = '';
  assert.strictEqual(w.TMTB_ValidatorEvaluateIsValid(validator({ controltovalidate: 'T8' })), true);
  page.byId('T8').setAttribute('Min', '3600');
  page.byId('T8').value = '00:30';
  assert.strictEqual(w.TMTB_MinMaxEvaluateIsValid(validator({ controltovalidate: 'T8' })), false);
  page.byId('T8').value = '10:00';
  page.byId('T9').value = '09:00';
  const compare = validator({ controltovalidate: 'T8', controlhookup: 'T9', operator: 'LessThan' });
  assert.strictEqual(w.TMTB_CompareEvaluateIsValid(compare), false);
  page.byId('T9').value = '11:00';
  assert.strictEqual(w.TMTB_CompareEvaluateIsValid(compare), true);
  // Two times of day with dates compare the dates too, and need both.
  page.byId('T8').setAttribute('DTBId', 'D8');
  page.byId('T9').setAttribute('DTBId', 'D8');
  assert.strictEqual(w.TMTB_CompareEvaluateIsValid(compare), false, 'a dated pair needs its dates');
  page.byId('D8').value = '12/13/2026';
  assert.strictEqual(w.TMTB_CompareEvaluateIsValid(compare), true);
  page.byId('T9').value = '';
  assert.strictEqual(w.TMTB_ValidatorEvaluateIsValid(validator({ controltovalidate: 'T9' })), false, 'a date without a time');
  assert.deepStrictEqual(page.errors, []);
});

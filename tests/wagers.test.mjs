// The wager pages: a submit through each page, then the rules that a submit rests on.
import { test } from 'node:test';
import assert from 'node:assert/strict';
import { WEBOT, memberPage, submit, sql, text, connections, SUCCESS } from './site.mjs';

const stored = () => sql('SELECT GameType, tmClassId, TmTypeCaption, WagerMoney, WagerPl FROM tmwager ORDER BY WagerId');
const credit = () => sql("SELECT Xyndyy FROM member WHERE UserId = 'demo'");

// Each wager page but ld_1zEd, a wager typed into it and the rows it stores.
const wagerPages = [
    ['ld_2zEd.aspx?GameType=D3', { 5: 10 }, ['D3\t02\t5\t10\t49.000']],
    ['ld_2dwEd.aspx?GameType=D3&classid=31', { 55: 10 }, ['D3\t31\t55\t10\t98.000']],
    ['ld_3zEd.aspx?GameType=P3', { 7: 10 }, ['P3\t03\t7\t10\t326.667']],
    ['ld_3dwEd.aspx?GameType=D3', { 123: 10 }, ['D3\t50\t123\t10\t980.000']],
    ['ld_4HsEd.aspx?GameType=D3', { 13: 10 }, ['D3\t20\t13\t10\t13.067']],
    ['ld_KdEd.aspx?GameType=TM', { 3: 10 }, ['TM\t21\t3\t10\t9.500']],
    ['ld_HewsEd.aspx?GameType=D3&classid=26', { 3: 10 }, ['D3\t26\t3\t10\t9.600']],
    ['ld_4DsEd.aspx?GameType=D3', { 12: 10, 1: 20 }, ['D3\t04\t12\t10\t1.950', 'D3\t41\t1\t20\t1.950']],
];
for (const [path, amounts, rows] of wagerPages) {
    test(path.split('.')[0] + ' takes a wager typed into its boxes', async () => {
        const page = await memberPage(path);
        await submit(page, amounts);
        assert.deepEqual(page.alerts, [SUCCESS]);
        const total = Object.values(amounts).reduce((a, b) => a + b);
        assert.equal(await text(page, 'LabXyndyy'), String(10000 - total));
        assert.equal(stored(), rows.join('\n'));
        assert.equal(credit(), String(10000 - total));
    });
}

test('a database error in a submit is alerted, and each wager page closes its connection', async () => {
    for (const path of ['ld_1zEd.aspx?GameType=D3', ...wagerPages.map(([path]) => path)]) {
        const page = await memberPage(path);
        sql('RENAME TABLE tmwager TO tmwager_away');
        await submit(page, { 3: 10 });
        sql('RENAME TABLE tmwager_away TO tmwager');
        assert.match(page.alerts.join(), /^提示信息！ .*tmwager/, path);
        assert.equal(await connections(), 0, path);
    }
});

// Submits the amounts on ld_1zEd (class 01 of D3) and checks that the alert says why it is
// refused, that nothing is stored and that the credit stays as it was.
async function refused(page, amounts, reason) {
    const before = [stored(), credit()];
    await submit(page, amounts);
    assert.deepEqual(page.alerts, ['提示信息！ ' + reason + ' ']);
    assert.deepEqual([stored(), credit()], before);
}
const wagerPage = () => memberPage('ld_1zEd.aspx?GameType=D3');

test('a stopped class or a closed type is refused', async () => {
    sql("UPDATE tmclass SET TmClassStop = '1' WHERE GameType = 'D3' AND tmClassId = '01'");
    await refused(await wagerPage(), { 3: 10 }, '此玩法已停止下注！');
    sql("UPDATE tmclass SET TmClassStop = '0'; UPDATE tmtype SET TmTypeStop = '1' WHERE GameType = 'D3' AND tmClassId = '01' AND TmTypeCaption = '4'");
    const page = await wagerPage();
    await refused(page, { 3: 10, 4: 10 }, '号码已封盘，不能下注！');
});

test('an amount under the class minimum or over its maximum per wager is refused', async () => {
    const page = await wagerPage();
    await refused(page, { 3: 1 }, '单注金额不能低于 2！');
    await refused(page, { 3: 5001 }, '单注金额不能超过 5000！');
    await submit(page, { 3: 5000 });
    assert.deepEqual(page.alerts, [SUCCESS]);
});

test('a submit past the class maximum per member per draw is refused; other draws do not count', async () => {
    sql("UPDATE tmclass SET TmClassDx = 300 WHERE GameType = 'D3' AND tmClassId = '01'");
    const earlier = "'D3', 'C01', 'demo', '%s', '01', 4, '3', 200, 3.3, 'A', 0, 0, 0, 0, '127.0.0.1', '2020-01-01'";
    sql(`INSERT INTO tmwager (GameType, CoNo, UserId, TmWinName, tmClassId, TmTypeId, TmTypeCaption, WagerMoney, WagerPl, UserLevel,
        PercentNumA, PercentNumB, PercentNumC, PercentNumD, ClientIP, WagerTime) VALUES (${earlier.replace('%s', '2026026')}), (${earlier.replace('%s', '2026025')})`);
    const page = await wagerPage();
    assert.equal(await text(page, 'LabDc01'), '200');
    await refused(page, { 3: 60, 5: 41 }, '本期下注总额不能超过 300！');
    await submit(page, { 3: 60, 5: 40 });
    assert.deepEqual(page.alerts, [SUCCESS]);
});

test('a total over the credit left is refused', async () => {
    sql("UPDATE member SET Xyndyy = 100 WHERE UserId = 'demo'");
    await refused(await wagerPage(), { 3: 60, 5: 41 }, '下注金额超过信用余额！');
});

test('a second submit within SystemChipSpeed seconds is refused', async () => {
    const page = await wagerPage();
    await submit(page, { 3: 10 });
    assert.deepEqual(page.alerts, [SUCCESS]);
    await refused(page, { 3: 10 }, '请勿连续提交，请 3 秒后再下注！');
});

test('a draw past its closing time refuses the submit, and the next load hides the table', async () => {
    const page = await wagerPage();
    sql("UPDATE tmno SET tmwinend = '2000-01-01' WHERE GameType = 'D3' AND TmZma IS NULL");
    await refused(page, { 3: 10 }, '已封盘不能提交！');
    await page.goto(WEBOT + 'ld_1zEd.aspx?GameType=D3');
    assert.equal(await page.getAttribute('#Td_Cont', 'class'), 'Td_Table_Stop');
});

test('a type whose staked total reaches the auto-close total shows 封 and is refused', async () => {
    sql("UPDATE tmclass SET TmClassAuto = 100 WHERE GameType = 'D3' AND tmClassId = '01'");
    const page = await wagerPage();
    await submit(page, { 3: 100, 5: 99 });
    assert.deepEqual(page.alerts, [SUCCESS]);
    assert.deepEqual([await text(page, 'Label3'), await text(page, 'Label5')], ['封', '3.3']);
    await refused(page, { 3: 10 }, '号码已封盘，不能下注！');
});

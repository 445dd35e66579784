// The 1-digit pages: ld_1z shows odds and limits, ld_1zEd takes wagers.
import { test } from 'node:test';
import assert from 'node:assert/strict';
import { memberPage, newPage, signIn, submit, sql, text, WEBOT, SUCCESS } from './site.mjs';

test('ld_1z shows the odds and limits of class 01, and of class 11 with classid=11', async () => {
    const page = await memberPage('ld_1z.aspx?GameType=D3');
    assert.equal(await text(page, 'Label3'), '3.3');
    assert.deepEqual([await text(page, 'LabDd01'), await text(page, 'LabDz01'), await text(page, 'LabDx01'), await text(page, 'LabDc01')],
        ['2', '5000', '20000', '0']);
    assert.equal(await page.getAttribute('#linkZm1', 'class'), 'onTagClick');
    await page.goto(WEBOT + 'ld_1z.aspx?GameType=D3&classid=11');
    assert.equal(await text(page, 'Label3'), '9.8');
    assert.equal(await text(page, 'LabDz11'), '5000');
    assert.equal(await text(page, 'LabDz01'), '');
    assert.equal(await page.getAttribute('#linkZm2', 'class'), 'onTagClick');
});

test('the odds shown are those of the member\'s level', async () => {
    const page = await newPage();
    await signIn(page, 'lucky', 'lucky123');
    await page.goto(WEBOT + 'ld_1z.aspx?GameType=D3&classid=11');
    assert.equal(await text(page, 'Label3'), '9.702');
});

test('ld_1zEd stores a submit of two wagers and lowers the credit left', async () => {
    const page = await memberPage('ld_1zEd.aspx?GameType=D3');
    await submit(page, { 3: 100, 5: 50 });
    assert.ok(page.alerts.includes(SUCCESS), page.alerts.join());
    assert.equal(await text(page, 'LabXyndyy'), '9850');
    assert.equal(await text(page, 'LabDc01'), '150');
    assert.equal(sql("SELECT GameType, TmWinName, tmClassId, TmTypeCaption, WagerMoney, WagerPl FROM tmwager ORDER BY WagerId"),
        'D3\t2026026\t01\t3\t100\t3.300\nD3\t2026026\t01\t5\t50\t3.300');
    assert.equal(sql("SELECT Xyndyy FROM member WHERE UserId = 'demo'"), '9850');
});

test('a malformed amount is refused with an error alert and stores nothing', async () => {
    const page = await memberPage('ld_1zEd.aspx?GameType=D3');
    for (const amount of ['abc', '1.5', '0', '1,5']) {
        await submit(page, { 3: amount });
        assert.match(page.alerts.join(), /^错误信息！ 下注(金额必须是大于0的整数|资料格式错误)！/);
    }
    await submit(page, {});
    assert.deepEqual(page.alerts, ['错误信息！ 请输入下注金额！']);
    assert.equal(sql('SELECT COUNT(*) FROM tmwager'), '0');
    assert.equal(sql("SELECT Xyndyy FROM member WHERE UserId = 'demo'"), '10000');
});

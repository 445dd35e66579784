// 下注: when ButSend is clicked, WagerTxt gets "classid,caption,amount;" for each filled amount
// box Txt{caption}; the class is the box's data-classid, else the page's TxtClassid.
function WagerFill() {
    var mWager = "";
    var mBoxes = document.getElementsByTagName("input");
    var mClass = document.getElementById("TxtClassid");
    for (var i = 0; i < mBoxes.length; i++) {
        var mCaption = /^Txt(\d+)$/.exec(mBoxes[i].id);
        var mAmount = mBoxes[i].value.replace(/\s/g, "");
        if (mCaption && mAmount != "") {
            mWager += (mBoxes[i].getAttribute("data-classid") || mClass.value) + "," + mCaption[1] + "," + mAmount + ";";
        }
    }
    document.getElementById("WagerTxt").value = mWager;
}
